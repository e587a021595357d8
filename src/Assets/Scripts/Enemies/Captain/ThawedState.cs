/*
 * Freezes the enemy's animation under ice for about 3 seconds, breaks the ice, lets the break play
 * for 0.25 seconds and then moves to ToState. Normal animation speed is restored on exit.
 */
using UnityEngine;

[System.Serializable]
public class ThawedState : State
{
    private const string SPECIAL_ANIMATION_TRIGGER = "Break";
    private const float breanAnimationTime = .25f;

    private EnemyBase _enemyBase;
    private float animTimer;
    private bool isFreezeOn = true;


    public ThawedState()
    {

    }

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        _enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        _enemyBase.AnimatorBase.Animator.speed = 0;
        _enemyBase.specialFX.SetThawActive(true);
        // Resetting the phase flag and timer makes every entry replay both phases from the start.
        isFreezeOn = true;
        animTimer = 0;
    }

    public override void UpdateState(float deltaTime)
    {
        animTimer += deltaTime;

        if (isFreezeOn)
        {
            // animTimer sums deltaTime, so the freeze phase ends on the first frame past 3 s; the
            // timer is then zeroed so the break phase counts its 0.25 s from the break.
            if (animTimer > 3)
            {
                isFreezeOn = false;
                animTimer = 0;
                _enemyBase.specialFX.BreakIce();
            }
        }
        else
        {
            if (animTimer > breanAnimationTime)
            {
                ChangeState(ToState);
            }
        }
    }

    public override void DoAfter()
    {
        _enemyBase.AnimatorBase.Animator.speed = 1;
        // Breaks the ice on exit for an enemy with no life left, even when the timed break has not
        // run.
        if (_enemyBase.LifeValue <= 0)
        {
            _enemyBase.specialFX.BreakIce();
        }
    }
}
