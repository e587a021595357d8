/*
 * Requires every enemy to drown: any other death type fails the run, and all enemies dying
 * completes it. There is no timer. Instead the bridge is activated at game start, and Update
 * activates it again once it has been down for longer than secondsToActivateBridge.
 */
using UnityEngine;

public class Plunge : DailyChallenge
{
    public Bridge bridge;
    public float secondsToActivateBridge = 5;

    private float timer;

    private void OnEnable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    void Update()
    {
        // Time builds only while the round runs and the bridge is down; with 5 s, about 300 frames
        // at 60 fps pass before reactivation, after which the count restarts at zero.
        if (GamePlayManager.GameState == RoundState.GAME_STARTED && !bridge.IsBridgeActive)
        {
            timer += Time.deltaTime;

            if (timer > secondsToActivateBridge)
            {
                bridge.ActivateBridge();
                timer = 0;
            }
        }
    }

    private void OnDisable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);

        bridge.Init(gameplayManager);
    }

    protected override void GameStarted()
    {
        bridge.ActivateBridge();
        
    }

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        if (damageType != DamageType.DROWN)
        {
            ChallengeFailed();
        }
    }
}
