/*
 * Moves the player at moveSpeed for half a second while hiding the weapon hands and playing the
 * smoke trail. DoAfter undoes each entry step. Input is still polled, so an attack released
 * mid-dodge becomes PlayerDodgeAttackState through PlayerInput. An unused special weapon is sent a
 * pause event on entry and a resume event on exit.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerDodgeState : State
{
	private Player player;

    public ParticleSystem smokeTrail;

    public float moveSpeed = 5f;

	private float _timer;
	private float _dodgeDuration = 0.5f;

	public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);
		player = entity as Player;
	}

	public override void DoBefore()
	{
        player.PlayerAnimator.SetTrigger("Dodge");
        // Clears any LeaveDodge trigger still pending, such as one set by the previous DoAfter.
        player.PlayerAnimator.ResetTrigger("LeaveDodge");
        smokeTrail.Play();
        ShowWeapons(false);
        // Runs on every dodge entry.
        player.gameplayManager.GameManager.missionsLoader.CheckIfMissionIsCompleted("A3");
        player.PlayerIsInvisible(true);
        _timer = 0;

	    if (player.weaponManager.SpecialWeaponBehaviour != null && !player.weaponManager.SpecialWeaponBehaviour.IsUsed)
	    {
            Eve.TriggerEvent(new E_SpecialWeaponDodgePause(true));
	    }
	}
	
	public override void UpdateState(float deltaTime)
	{
		_timer += deltaTime;

		// Movement is read before input here, so IsPlayerMoving sees this frame's axes.
		// PlayerInput does not start another dodge while this one runs.
		player.Input.UpdateMovement();
		player.Input.UpdateInput();
		player.CheckForFlip(player.Input.xAxis);

		AIHelper.PlayerMove(player.transform, player.Input.xAxis, player.Input.yAxis, deltaTime, moveSpeed, player.gameplayManager.ActiveArea.PlayerBounds);
		
		if (_timer > _dodgeDuration)
		{
			stateMachine.ChangeState<PlayerMoveState>();
		}
    }

    public override void DoAfter()
    {
 	    player.PlayerAnimator.SetTrigger("LeaveDodge");
        player.PlayerIsInvisible(false);
        smokeTrail.Stop();
        ShowWeapons(true);

        if (player.weaponManager.SpecialWeaponBehaviour != null && !player.weaponManager.SpecialWeaponBehaviour.IsUsed)
        {
            Eve.TriggerEvent(new E_SpecialWeaponDodgePause(false));
        }
    }

    /// <summary>
    /// Toggles both the renderers and their GameObjects.
    /// </summary>
    public void ShowWeapons (bool state)
    {
        player.weaponManager.leftHand.enabled = state;
        player.weaponManager.rightHand.enabled = state;
        player.weaponManager.leftHand.gameObject.SetActive(state);
        player.weaponManager.rightHand.gameObject.SetActive(state);
    }

}
