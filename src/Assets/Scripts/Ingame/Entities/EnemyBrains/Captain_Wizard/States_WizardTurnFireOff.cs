/*
 * Countdown state for CaptainWizard that shows a bottom-right warning with a running timer and
 * plays OMG. The timer starts at idleTime and counts down. Once it drops below zero, phase 1 or 3
 * goes to ToState and any other phase goes to SecondState. Leaving turns the warning off and sets
 * CanBeDamaged false.
 */
using System;

[Serializable]
public class WizardTurnFireOff : State
{
    private CaptainWizard wizard;
    private float _timer;
    private string SecondState;
    public float idleTime = 4f;

    public override void DoAfter()
    {
        wizard.CanBeDamaged = false;
        wizard.warning.DeactivateAnim();
    }

    public override void DoBefore()
    {
        wizard.warning.ActivateAnim(false, WarningSignPosition.BOTTOM_RIGHT);
        wizard.AnimatorBase.PlayAnimation("OMG");
        _timer = idleTime;
    }

    public void Init(StateMachine fsm, Entity enemy, string toState, string secondState)
    {
        base.Init(fsm);
        wizard = enemy as CaptainWizard;
        ToState = toState;
        SecondState = secondState;
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        if (aEvent == AnimationEvents.START)
        {
            wizard.spawner.ComicFireIsOff();
        }
    }

    public override void UpdateState(float deltaTime)
    {
        _timer -= deltaTime;
        wizard.warning.UpdateTimer(_timer);
        // Strictly below zero, so with idleTime 4 the switch comes on the first frame after 4
        // seconds.
        if (_timer < 0f)
        {
            if (wizard.CurrentPhase == BossBase.BossPhases.PHASE_1 || wizard.CurrentPhase == BossBase.BossPhases.PHASE_3)
            {
                ChangeState(ToState);
            }
            else
            {
                ChangeState(SecondState);
            }
        }
    }
}
