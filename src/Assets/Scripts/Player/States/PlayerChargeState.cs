/*
 * Runs the released charge attack: the animator plays Charge, the ATTACK animation event calls
 * ChargeAttack, and after two seconds the player returns to movement. PlayerIsInvisible is set on
 * entry and cleared in DoAfter, so every exit restores it.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerChargeState : State
{
    private Player _player;
    private float _timer;
    private float _chargeDuration = 2f;

    public void Init(StateMachine fsm, Entity entity)
    {
        base.Init(fsm);

        _player = entity as Player;
    }

    public override void DoBefore()
    {
        _player.PlayerAnimator.SetTrigger("Charge");
        _timer = 0;
        _player.PlayerIsInvisible(true);
    }

    public override void UpdateState(float deltaTime)
    {
        _timer += deltaTime;
		
        if (_timer > _chargeDuration)
        {
            stateMachine.ChangeState<PlayerMoveState>();
        }
    }

    public override void DoAfter()
    {
        _player.PlayerIsInvisible(false);
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        base.OnAnimationTrigger(aEvent);

        switch (aEvent)
        {
            case AnimationEvents.ATTACK:
                _player.combat.ChargeAttack();
                break;
        }
    }
}
