/*
 * Plays Getup and, after half a second timed with Time.time rather than the deltaTime argument,
 * returns to movement.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerRessurectionState : State
{
    Player player;
    float timer;
    float stateDuration = 0.5f;

    public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);
		player = entity as Player;
	}
	
	public override void DoBefore()
	{
        player.PlayerAnimator.SetTrigger("Getup");
        timer = Time.time;
	}
	
	public override void UpdateState(float deltaTime)
	{
        if (Time.time - timer > stateDuration)
            stateMachine.ChangeState<PlayerMoveState>();
	}
	
	public override void DoAfter()
	{

	}
}
