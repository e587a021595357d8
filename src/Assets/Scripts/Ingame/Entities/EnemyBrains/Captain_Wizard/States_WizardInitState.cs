/*
 * Opening state for CaptainWizard: it plays Idle on entry, fires the animator's Start trigger on
 * exit and does nothing per frame, so leaving it needs an outside state change.
 */
using System;

[Serializable]
public class WizardInitState : State
{
    private CaptainWizard wizard;

    public override void DoAfter()
    {
        wizard.AnimatorBase.SetTrigger("Start");
    }

    public override void DoBefore()
    {
        wizard.AnimatorBase.PlayAnimation("Idle");
    }

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        wizard = enemy as CaptainWizard;
        ToState = toState;
    }

    public override void UpdateState(float deltaTime)
    {
    }
}
