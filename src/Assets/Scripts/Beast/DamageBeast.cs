/*
 * Pet that raises the player's combat damage by a percentage on Init and sets the increase back to
 * zero when disabled.
 */
using UnityEngine;

public class DamageBeast : BeastPetBase
{
	[Range (0f, 100f)]
	public float damageIncreasePercentage;

	private Player player;

	public override void Init (GamePlayManager gameplayManager)
	{
		base.Init (gameplayManager);
		player = gameplayManager.PlayerManager.Player as Player;
		if(player != null)
		{
			player.combat.SetDamageIncrease(damageIncreasePercentage);
		}
	}

	void OnDisable ()
	{
		player.combat.SetDamageIncrease(0);
	}
}
