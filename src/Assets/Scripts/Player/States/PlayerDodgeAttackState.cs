/*
 * Performs the attack out of a dodge. The player keeps moving until exitTime, then pauses for
 * recoverTime before returning to movement; the ATTACK animation event deals a FLIP_KICK hit.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerDodgeAttackState : State
{
	public float moveSpeed = 5f;

	private const float exitTime = 0.35f;
	private const float recoverTime = 0.1f;
	private Player player;
	private float startTime;
	private bool recover;
	
	public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);
		player = entity as Player;
	}

	public override void DoBefore()
	{
		player.PlayerAnimator.SetTrigger("DodgeAttack");
		startTime = Time.time;
	}
	
	public override void UpdateState(float deltaTime)
	{
		// After 0.35 s, recover is set and startTime is reset. Since 0.1 < 0.35, the recover check
		// below exits first, about 0.45 s after entry.
		if (Time.time - startTime > exitTime)
		{
			if (!recover)
			{
				recover = true;
				player.PlayerAnimator.ResetTrigger("LeaveDodge");
			}
			
			startTime = Time.time;
		}

		if (recover)
		{
			if (Time.time - startTime > recoverTime)
			{
				// recover is only cleared here, so the next entry starts in the moving phase.
				recover = false;
				stateMachine.ChangeState<PlayerMoveState>();
			}
		}
		else
		{
			// Movement is polled and applied only before recovery.
			player.Input.UpdateMovement();
			AIHelper.PlayerMove(player.transform, player.Input.xAxis, player.Input.yAxis, deltaTime, moveSpeed, player.gameplayManager.ActiveArea.PlayerBounds);
		}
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
				player.combat.MeleeAttack(DamageType.FLIP_KICK, false);
				break;

		}
	}
}
