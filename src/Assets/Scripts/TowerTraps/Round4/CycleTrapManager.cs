/*
 * Coordinates the round-4 cycle trap. Init sets up each part, giving the collider the shooter and
 * the scaler the duration. Activate shows the trap, starts scaling, movement and the collider, and
 * spawns the first enemies; the collider is left to switch the shooter on. Complete hides the
 * trap, kills its enemies, stops the parts and raises OnTrapFinished if anything subscribed.
 */
using UnityEngine;

public class CycleTrapManager : BaseTrapClass
{
    public float duration = 30;

    public CycleTrapCollider cycleTrapCollider;
    public CycleTrapMovement cycleMovement;
    public CycleTrapScaler cycleScaler;
    public CycleTrapSpawner cycleEnemySpanwer;
    public CycleTrapEyeMovement eyeTrapMovement;

    public CycleTrapLaserShooter shooter;

    public override void Init(GamePlayManager gamePlayManager)
    {
        cycleTrapCollider.Init(gamePlayManager, shooter);
        cycleMovement.Init(gamePlayManager);
        cycleScaler.Init(duration);
        cycleEnemySpanwer.Init(gamePlayManager);

        eyeTrapMovement.Init();
        shooter.Init();
    }

    public override void Activate()
    {
        gameObject.SetActive(true);

        cycleScaler.Activate(true);
        cycleMovement.Activate(true);
        cycleTrapCollider.Activate(true);
        cycleEnemySpanwer.SpawnEnemy();
    }

    public override void Complete()
    {
        gameObject.SetActive(false);

        cycleEnemySpanwer.KillALL();
        cycleTrapCollider.Activate(false);
        cycleScaler.Activate(false);
        cycleMovement.Activate(false);

        if (OnTrapFinished != null)
        {
            OnTrapFinished();
        }
    }

    public override void Paused(bool paused)
    {

    }
}
