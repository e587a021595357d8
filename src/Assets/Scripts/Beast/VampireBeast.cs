/*
 * Pet that sets the player's lifesteal percentage on Init and resets it to zero when disabled.
 */
using UnityEngine;

public class VampireBeast : BeastPetBase
{
	[Range (0f, 100f)]
	public float lifeStealPercentages;

	private Player player;

	public override void Init (GamePlayManager gameplayManager)
	{
		base.Init (gameplayManager);
		player = gameplayManager.PlayerManager.Player as Player;
		player.combat.SetLifestealPercentage(lifeStealPercentages);
	}

	void OnDisable ()
	{
		player.combat.SetLifestealPercentage(0);
	}
}
