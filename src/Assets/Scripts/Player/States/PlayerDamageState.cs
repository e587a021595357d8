/*
 * Holds the player in the damage animation for _damageDuration seconds with no input polled, then
 * returns to movement.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerDamageState : State
{
	public float _damageDuration = 0.3f;
	
	private Player _player;
	private float _timer;
	
	public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);
		
		_player = entity as Player;
	}

	public override void DoBefore()
	{
		_timer = 0;
        _player.PlayerAnimator.Damage(); 
    }

	public override void UpdateState(float deltaTime)
	{
		_timer += deltaTime;
		
		if (_timer > _damageDuration)
		{
			stateMachine.ChangeState<PlayerMoveState>();
		}
	}
	
	public override void DoAfter()
	{
	}
}
