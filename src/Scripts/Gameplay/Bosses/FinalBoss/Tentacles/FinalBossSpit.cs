/*
 * Runs a boss state whose work is timed by animation events. Entering plays the spit animation,
 * the START event fires the launcher and the STOP event moves on to ToState. Update and exit do
 * nothing, and pausing is passed straight to the launcher.
 */
using UnityEngine;
using System;


[Serializable]
public class FinalBossSpit : State {

    public MasterSpitLauncher spitLauncher;

    FinalBossBrain boss;

    public void Init (StateMachine fsm, Entity enemy, string toState)
    {
        base.Init (fsm);

        boss = enemy as FinalBossBrain;
        ToState = toState;
        // Init must run before the state is entered, because DoBefore uses the boss reference set
        // here.
        spitLauncher.Init (boss.gameplayManager.CameraManager.CameraFollow);
    }

    public override void DoBefore ()
    {
        boss.AnimatorBase.PlayAnimation (new string[] { "Final_Boss_Spit" });
    }

    public override void UpdateState (float deltaTime)
    {
    }

    public override void DoAfter ()
    {
    }

    public override void OnAnimationTrigger (AnimationEvents aEvent)
    {
        switch (aEvent) {
        case AnimationEvents.START:
            {
                spitLauncher.Shoot ();
                break;
            }

        case AnimationEvents.STOP:
            {
                ChangeState (ToState);
                break;
            }

        }
    }



    public override void Pause (bool pause)
    {
        spitLauncher.Pause (pause);
    }

}
