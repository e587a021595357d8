/*
 * Runs free movement. Each frame it polls buttons, reads the axes, flips the sprite, moves inside
 * the active area's bounds and updates the animator. Equipment changes the speed through
 * SetMovingSpeed and SetSpeedModifier.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerMoveState : State
{
    public bool PlayerCanMove = true;

	public float moveSpeed = 5f;
	
	private Player player;
    private float initialSpeed;
    
	public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);

		player = entity as Player;
        // The base speed is captured at Init, so SetMovingSpeed always scales from the inspector
        // value.
        initialSpeed = moveSpeed;
	}

    public override void DoBefore()
    {
    }
	
	public override void UpdateState(float deltaTime)
	{
		if (player != null)
		{
			player.Input.UpdateInput();
			player.Input.UpdateMovement();

		    // While PlayerCanMove is false, buttons and axes are still read, but there is no flip,
		    // move or animation update.
		    if (!PlayerCanMove)
		        return;
			
			player.CheckForFlip(player.Input.xAxis);
			
			AIHelper.PlayerMove(player.transform, player.Input.xAxis, player.Input.yAxis, deltaTime, moveSpeed, player.gameplayManager.ActiveArea.PlayerBounds);
			
			player.PlayerAnimator.UpdateMovement(player.Input.AnimationMoveSpeed);
		}
	}
	
	public override void DoAfter()
	{

	}

    public void SetMovingSpeed(WeaponItem data)
    {
        if (data != null)
        {
            // The weapon's moveSpeed is a percentage change, e.g. base 5 with 20 gives 6, and with
            // -20 gives 4.
            moveSpeed = initialSpeed + (initialSpeed * (data.moveSpeed / 100f));
        }
        else
        {
            moveSpeed = initialSpeed;
        }
    }

    public void SetSpeedModifier(float percentage)
    {
        // Scales the current speed, so calls compound, e.g. 5 at 50 gives 2.5, then 1.25.
        // SetMovingSpeed resets the speed from the base.
        moveSpeed = moveSpeed * percentage / 100;
    }

}
