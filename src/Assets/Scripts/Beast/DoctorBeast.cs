/*
 * Pet that heals the player by hitPoints each time more than rate seconds pass, and stops counting
 * time while the game is paused.
 */
using UnityEngine;

public class DoctorBeast : BeastPetBase
{
	public int hitPoints = 1;
	public float rate = 0.5f;

	private float timer = 0;
	private Player player;

	public override void Init (GamePlayManager gameplayManager)
	{
		base.Init (gameplayManager);
		player = gameplayManager.PlayerManager.Player as Player;
	}

	void Update ()
	{
		if(!GamePlayManager.GameIsPaused && player != null)
		{
			timer += Time.deltaTime;
			if(timer > rate)
			{
				player.HealthPickedUP(hitPoints);
				timer = 0;
			}
		}
	}
}
