/*
 * The GiantCock's attack state. Entering it fires the Attack trigger and restarts a timer; after
 * 1.0 s it returns to CockMoveState. No input is polled meanwhile, so there is no flipping or
 * chained attack. The hit lands on the ATTACK animation event.
 */
using UnityEngine;
using System;

[Serializable]
public class CockAttackState : State
{
    GiantCock _player;

    float _timer;
    float _attackDuration = 1.0f;

    

    public CockAttackState()
    {
    }


    public void Init(StateMachine fsm, Entity entity)
    {
        base.Init(fsm);
        _player = entity as GiantCock;
        
    }

    public override void DoBefore()
    {
        _player.Animator.SetTrigger(PlayerCockAnimator.Attack);
        _timer = 0f;
    }

    public override void UpdateState(float deltaTime)
    {
        _timer += deltaTime;
        // With a 1.0 s duration, the state lasts from the first update whose total time exceeds
        // 1.0.
        if (_timer > _attackDuration)
        {
            stateMachine.ChangeState<CockMoveState>();
        }
    }

    public override void DoAfter()
    {
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        base.OnAnimationTrigger(aEvent);

        if (aEvent == AnimationEvents.ATTACK)
        {
            _player.combat.MeleeAttack();
        }
    }
}
