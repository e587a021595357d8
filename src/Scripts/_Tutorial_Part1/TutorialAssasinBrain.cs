/*
 * Drives a stationary ranged tutorial enemy that alternates between idling and firing, with each
 * state handing over to the other.
 */
using UnityEngine;

public class TutorialAssasinBrain : EnemyBase, IDamageable, EventListener
{
    public EnemyRangeAttackState RangeAttackState;
    public EnemyIdleState IdleState;

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Destroys the ranged state's projectile pool along with the enemy, if a pool was created.
        if (RangeAttackState.projectilePool != null)
        {
            RangeAttackState.projectilePool.DestroyPoolAndProjectiles();
        }
    }

    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);

        Name = "Illuminati Assassin";

        // Turns toward the player's x position once, at Init.
        CheckForFlip(gamePlayManager.PlayerManager.Player.transform.position.x);

    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        RangeAttackState.Init(stateMachine, this, "EnemyIdleState");
        IdleState.Init(stateMachine, this, "EnemyRangeAttackState");

        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyRangeAttackState>(RangeAttackState);
    }

    /// <summary>
    /// Left empty so the spawn side does not choose a state; SetCustomState sets idle and plays its
    /// animation instead.
    /// </summary>
    protected override void SetInitialState(SpawnPoint spawnPoint)
    {
    }

    protected override void SetCustomState(SpawnPoint spawnPoint)
    {
        AnimatorBase.PlayAnimation("Idle");
        stateMachine.SetState<EnemyIdleState>();
    }
}
