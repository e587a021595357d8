/*
 * Timed window in which the wizard can be damaged. Entry shows the warning sign, plays defrost and
 * opens the damage window for duration seconds, and the countdown goes to the warning each frame.
 * When time runs out, it goes to ToState in phases 2 and 4 and to SecondState otherwise. Leaving
 * hides the warning and closes the window.
 */
using UnityEngine;

[System.Serializable]
public class Vunerable : State
{

    public float duration = 5;
    private float timer;
    private CaptainWizard wizard;
    private string SecondState;

    public void Init(StateMachine fsm, Entity enemy, string toState, string secondState)
    {
        base.Init(fsm);

        wizard = enemy as CaptainWizard;

        ToState = toState;
        SecondState = secondState;

    }

    public override void DoBefore()
    {
        wizard.warning.ActivateAnim(false, WarningSignPosition.BOTTOM_RIGHT);
        wizard.AnimatorBase.PlayAnimation("Defrost");
        timer = duration;
        wizard.CanBeDamaged = true;
    }

    public override void UpdateState(float deltaTime)
    {
        timer -= deltaTime;
        wizard.warning.UpdateTimer(timer);
        // Example: with duration 5, the state ends on the first frame the timer drops below 0,
        // slightly after five seconds.
        if (timer < 0)
        {
            if (wizard.ChangedPhase == BossBase.BossPhases.PHASE_2 || wizard.ChangedPhase == BossBase.BossPhases.PHASE_4)
            {
                ChangeState(ToState);
            }
            else
            {
                ChangeState(SecondState);
            }
        }
    }

    public override void DoAfter()
    {
        wizard.warning.DeactivateAnim();
        wizard.CanBeDamaged = false;
    }
}
