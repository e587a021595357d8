/*
 * Pet that hands its damageModifier to the player's combat as the beast bar modifier once, in
 * Init.
 */
using UnityEngine;

public class RageBeast : BeastPetBase
{
	public float damageModifier;
	private Player player;

	public override void Init (GamePlayManager gameplayManager)
	{
		base.Init (gameplayManager);
		player = gameplayManager.PlayerManager.Player as Player;
		player.combat.SetBeastBarModifier(damageModifier);
	}
}
