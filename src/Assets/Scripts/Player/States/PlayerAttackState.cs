/*
 * Plays one unarmed melee attack chosen by the current combo count. The ATTACK animation event
 * deals the hit and ATTACK_END returns to movement, with a one-second timer as a fallback exit.
 */
using System;
using UnityEngine;


[Serializable]
public class PlayerAttackState : State
{
	private const float animationFinished = 1f;
	private Player _player;
	private float timer;
	
	public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);
		
		_player = entity as Player;
	}
	
	public override void DoBefore()
	{
		timer = 0;
		_player.PlayerAnimator.Attack(_player.combat.Combo.ComboCountForAnimation);
	}
	
	public override void UpdateState(float deltaTime)
	{
		timer += deltaTime;
		
		if (timer > animationFinished)
		{
			stateMachine.ChangeState<PlayerMoveState>();
		}

		// Input is still polled, even on the frame a transition was requested, so a new press can
		// chain from here. UpdateMovement is not called, so the flip uses the axis cached before
		// the attack.
		_player.Input.UpdateInput();
		_player.CheckForFlip(_player.Input.xAxis);
	}

	public override void DoAfter()
	{

	}
	
	public override void OnAnimationTrigger(AnimationEvents aEvent)
	{
		base.OnAnimationTrigger(aEvent);

		switch (aEvent)
		{
			case AnimationEvents.ATTACK:
				_player.combat.MeleeAttack(DamageType.NORMAL);
				break;

			case AnimationEvents.ATTACK_END:
				stateMachine.ChangeState<PlayerMoveState>();
				break;
		}
	}

    
}
