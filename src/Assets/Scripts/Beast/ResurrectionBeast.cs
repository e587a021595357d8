/*
 * Pet that, on Init, lets the player resurrect with a share of their initial health.
 */
using UnityEngine;

public class ResurrectionBeast :   BeastPetBase
{
	[Range (0f, 100f)]
	public float healthPercentage;

	private Player player;
	private float playerHitPoints;

	public override void Init (GamePlayManager gameplayManager)
	{
		base.Init (gameplayManager);
		player = gameplayManager.PlayerManager.Player as Player;
		// For example, 200 initial health at 25 percent gives 50 hit points.
		playerHitPoints = player.initialHealth * healthPercentage / 100;
		player.PlayerCanResurect(playerHitPoints);
	}
}
