/*
 * The slime's melt transition. Entry plays Melt, makes the slime immune to damage and clears the
 * timer. The state moves to ToState after duration seconds or on a START animation event. Damage
 * stays off after leaving; GooAttack's exit turns it back on.
 */
using UnityEngine;
using System;
[Serializable]
public class ChangeToGoo : State
{
    float timer;
    EnemyBase enemyBase;
    public float duration = 1;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        enemyBase.AnimatorBase.PlayAnimation("Melt");
        enemyBase.CanBeDamaged = false;
        timer = 0;
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        if(timer>duration)
        {     
                ChangeState(ToState);       
        }
    }

    public override void DoAfter()
    {
        
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        switch (aEvent)
        {
            case AnimationEvents.START:
                ChangeState(ToState);
                break;
        }
    }
}
