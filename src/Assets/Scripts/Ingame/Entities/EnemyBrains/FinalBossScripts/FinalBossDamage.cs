/*
 * Hurt state of the final boss that plays the hurt animation for duration seconds and then picks a
 * target by phase. In an unchanged phase 1 or 3 it goes to ToState. On a change into phase 2 or 4
 * it goes to toSecondState, but the first time it shows a dialog, pauses the game and waits for
 * the dialog-completed event. Pause shifts startTime so paused time does not count toward
 * duration.
 */
using System;
using UnityEngine;

[Serializable]
public class FinalBossDamage : State
{
    public float duration = 0.1f;
    private Sprite initialSprite;
    private FinalBossBrain boss;
    private float startTime;
    private float pauseTime;
    private string toSecondState;
    private bool showedDialog;

    public void Init(StateMachine fsm, Entity enemy, string toState, string toSecondState)
    {
        base.Init(fsm);
        boss = enemy as FinalBossBrain;
        ToState = toState;
        this.toSecondState = toSecondState;
        // Removing before adding keeps a single subscription even if Init runs more than once.
        UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogWithIdCompleted;
        UIDialogs.Event_DialogWithIdCompleted += UIDialogs_Event_DialogWithIdCompleted;
    }

    public override void DoBefore()
    {
        startTime = Time.time;
        boss.AnimatorBase.PlayAnimation(FinalBossAnimator.Damage);
    }

    public override void UpdateState(float deltaTime)
    {
        // Elapsed time comes from Time.time, not deltaTime, which is why Pause moves startTime
        // forward.
        if (Time.time - startTime >= duration)
        {
            if (boss.CurrentPhase == boss.ChangedPhase)
            {
                if (boss.ChangedPhase == BossBase.BossPhases.PHASE_1 || boss.ChangedPhase == BossBase.BossPhases.PHASE_3)
                {
                    ChangeState(ToState);
                }
            }
            if (boss.CurrentPhase != boss.ChangedPhase)
            {
                if (boss.ChangedPhase == BossBase.BossPhases.PHASE_2 || boss.ChangedPhase == BossBase.BossPhases.PHASE_4)
                {
                    // Waits while the movement's tentacle manager reports the player grabbed; the
                    // check repeats each frame until it clears.
                    if (!boss.movement.tentacleManager.playerIsGrabbed)
                    {
                        if (showedDialog)
                        {
                            ChangeState(toSecondState);
                        }
                        else
                        {
                            PrefabMonoSingleton<UIDialogs>.Instance.StartDialog("TOWER_ROUND_10_MID_PART_2");
                            Eve.TriggerEvent(new E_GameIsPaused(true, false));
                        }
                    }
                }
            }
        }
    }

    public override void Pause(bool pause)
    {
        if (pause)
        {
            pauseTime = Time.time;
        }
        else
        {
            // Example: pausing at 10 s and resuming at 13 s adds 3 s to startTime, so the elapsed
            // time excludes the pause.
            startTime += (Time.time - pauseTime);
        }
    }

    public override void DoAfter()
    {

    }

    void UIDialogs_Event_DialogWithIdCompleted(string id)
    {
        // A Unity object compares equal to null once destroyed, so a missing boss makes the
        // handler detach itself and do nothing.
        if (boss == null)
        {
            UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogWithIdCompleted;
            return;
        }
        switch (id)
        {
            case "TOWER_ROUND_10_MID_PART_2":
                // The switch, the unpause and showedDialog make later phase 2 or 4 changes skip
                // the dialog. The handler also unsubscribes, so it acts only once.
                ChangeState(toSecondState);
                Eve.TriggerEvent(new E_GameIsPaused(false, false));
                UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogWithIdCompleted;
                showedDialog = true;
                break;
            default:
                break;
        }
    }
}
