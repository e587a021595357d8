/*
 * Lays the player down as dead without ending play: colliders are disabled and PlayerIsInvisible
 * is set until an outside state change runs DoAfter.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerFakeDeathState : State
{
    Player player;
    private PlayerColliders playerColliders;
	public PlayerColliders Colliders
	{
		get { return playerColliders; }
	}

	public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);
		player = entity as Player;
		// Init needs a PlayerColliders component among the player's children.
		playerColliders = player.GetComponentInChildren<PlayerColliders>();
		playerColliders.Init(player);
	}

	public override void DoBefore()
	{
		player.PlayerAnimator.SetTrigger("Dead");
		Colliders.ToggleColliders(false);
		player.PlayerIsInvisible(true);
	}

	public override void UpdateState(float deltaTime)
	{

	}

	public override void DoAfter()
	{
		Colliders.ToggleColliders(true);
		player.PlayerIsInvisible(false);
	}
}
