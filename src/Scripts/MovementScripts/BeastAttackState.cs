/*
 * The Beast's attack state. Entering it fires the Attack trigger and restarts a timer; after 0.3 s
 * it returns to BeastMoveState. Damage is dealt only when the animation raises the ATTACK event.
 */
using UnityEngine;
using System;

[Serializable]
public class BeastAttackState : State
{
    Beast _player;

    float _timer;
    public float _attackDuration = 0.3f;

    public BeastAttackState()
    {
    }


    public void Init(StateMachine fsm, Entity entity)
    {
        base.Init(fsm);
        _player = entity as Beast;
    }

    public override void DoBefore()
    {
        _player.Animator.SetTrigger(PlayerBeastAnimator.Attack);
        _timer = 0f;
    }

    public override void UpdateState(float deltaTime)
    {
        _timer += deltaTime;
        // Input is still polled below after this switch. A button release can request
        // BeastAttackState again, and CanFlip lets the facing follow the stick without moving.
        if (_timer > _attackDuration)
        {
            stateMachine.ChangeState<BeastMoveState>();
        }

        _player.Input.UpdateInput();
        _player.Input.CanFlip();
    }

    public override void DoAfter()
    {
    }

    /// <summary>
    /// Damage timing follows the animation's ATTACK event, not the entry into this state.
    /// </summary>
    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        base.OnAnimationTrigger(aEvent);

        if (aEvent == AnimationEvents.ATTACK)
        {
            AttackAction();
        }

    }

    public void AttackAction()
    {
        _player.combat.MeleeAttack(DamageType.NORMAL);
    }
}
