/*
 * Pet that raises the player's move speed by a percentage of its value at Init and removes the
 * same amount when disabled.
 */
using UnityEngine;

public class SpeedBeast : BeastPetBase
{
	[Range (0f, 100f)]
	public float speedIncreasePercentage;

	private Player player;

	private float playerMoveIncrease;

	public override void Init (GamePlayManager gameplayManager)
	{
		base.Init (gameplayManager);
		player = gameplayManager.PlayerManager.Player as Player;
		float moveSpeed = player.moveState.moveSpeed;
		// The absolute increase is stored so that OnDisable subtracts exactly what was added; for
		// example, speed 5 at 20 percent adds 1.
		playerMoveIncrease = moveSpeed * speedIncreasePercentage / 100;
		player.moveState.moveSpeed += playerMoveIncrease;
	}

	void OnDisable ()
	{
		player.moveState.moveSpeed -= playerMoveIncrease;
	}
}
