/*
 * Runs a boss state that launches the tentacle group up to spawnTimes times and then moves to its
 * next state. Entering resets the counters and activates the first group at once. Each update
 * counts game time, and once delayBetweenSpawns passes it tries another activation. That attempt
 * is skipped while the player is grabbed or a group is still active. The activation call that
 * finds the quota used up is the one that changes state.
 */
using UnityEngine;
using System;

[Serializable]
public class FinalBossSpecialAttack : State {

    public FinalBossTentacleManager tentacleManager;

    FinalBossBrain boss;

    int spawnCounter;

    float timer;

    [Range(1, 6)]
    public float delayBetweenSpawns = 3f;
    public int spawnTimes = 2;

    public void Init (StateMachine fsm, Entity enemy, string toState)
    {
        base.Init (fsm);
        ToState = toState;
        boss = enemy as FinalBossBrain;

        tentacleManager.Init (boss.gameplayManager.PlayerManager.Player);
    }

    public override void DoBefore ()
    {
        spawnCounter = 0;
        timer = 0;
        ActivateTentacleManager ();

        boss.AnimatorBase.PlayAnimation (new string[] { "Final_Boss_Double_impact" });
    }

    public override void UpdateState (float deltaTime)
    {
        if (GamePlayManager.GameState == RoundState.GAME_STARTED && !GamePlayManager.GameIsPaused) {
            timer += deltaTime;

            if (timer > delayBetweenSpawns) {
                if (!tentacleManager.PlayerIsGrabbed && !tentacleManager.GroupIsActive) {
                    ActivateTentacleManager ();
                }

                // The timer resets even when the activation was skipped, so the next attempt waits
                // a full delay again.
                timer = 0;
    
            }
        }
    }

    public override void DoAfter ()
    {
        // Leaving the state turns off any tentacles that are still active.
        tentacleManager.DeActivate ();
    }

    void ActivateTentacleManager ()
    {
        // With spawnTimes = 2, the first two calls activate the group and the third leads to
        // ToState. A spawnTimes of 0 or less leaves at the first call, from DoBefore.
        if (spawnCounter < spawnTimes) {
            tentacleManager.Activate ();
            spawnCounter++;
        } else {
            ChangeState (ToState);
        }
    }


}
