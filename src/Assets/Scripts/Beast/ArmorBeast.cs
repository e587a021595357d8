/*
 * Pet that, once initialised, grants the player a damage reduction percentage and sets it back to
 * zero when the component is disabled.
 */
using UnityEngine;

public class ArmorBeast : BeastPetBase
{
	[Range (0f, 100f)]
	public float damageReductionPercentage;

	private Player player;

	public override void Init (GamePlayManager gameplayManager)
	{
		base.Init (gameplayManager);
		player = gameplayManager.PlayerManager.Player as Player;
		if(player != null)
		{
			player.SetDamageReduction(damageReductionPercentage);
		}
	}

	void OnDisable ()
	{
		if(player != null)
		{
			player.SetDamageReduction(0);
		}
	}
}
