/*
 * Vulnerable rest between attacks: for waitTime seconds both damage points accept hits and the
 * warning countdown shows the time left. Then phases 1 and 3 go to ToState (roll) and any other
 * phase goes to the second state (bounce).
 */
using System;

[Serializable]
public class CaptainFootBallIdle : State
{
    public float waitTime = 5;

    private CaptainFootball boss;
    private float _timer;

    string secondState;

    public void Init(StateMachine fsm, Entity enemy, string toState, string toSecondState)
    {
        base.Init(fsm);
        boss = enemy as CaptainFootball;
        this.ToState = toState;
        secondState = toSecondState;
    }

    public override void DoBefore()
    {
        // With waitTime 5, the switch happens on the first frame the timer drops below 0, slightly
        // after 5 seconds.
        _timer = waitTime;
        boss.AnimatorBase.PlayAnimation(CaptainFootballAnimator.Idle);
        boss.rightDamagePoint.CanBeDamaged = true;
        boss.leftDamagePoint.CanBeDamaged = true;

        boss.warningCountDown.ActivateAnim(false, WarningSignPosition.BOTTOM_RIGHT);
    }

    public override void UpdateState(float deltaTime)
    {
        _timer -= deltaTime;
        boss.warningCountDown.UpdateTimer(_timer);
        if (_timer < 0f)
        {
            if (boss.CurrentPhase == BossPhases.PHASE_1 || boss.CurrentPhase == BossPhases.PHASE_3)
            {
                ChangeState(ToState);
            }
            else
            {
                ChangeState(secondState);
            }
        }
    }

    public override void DoAfter()
    {
        // The damage points close as soon as the boss leaves idle, so rolls and bounces can't be
        // hurt.
        boss.rightDamagePoint.CanBeDamaged = false;
        boss.leftDamagePoint.CanBeDamaged = false;
        boss.warningCountDown.DeactivateAnim();
    }
}
