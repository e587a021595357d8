/*
 * Drains the player's health over a countdown while they clear the enemies. Update drives the
 * drain on each frame of a running, unpaused round while the player is alive. The countdown
 * reaching zero fails the run, and all enemies dying completes it.
 */
using UnityEngine;

public class SuchADrain : DailyChallenge
{
    public float totalTime = 100;

    private Player player;
    private float healthTimer;

    void Update()
    {
        if (!GamePlayManager.GameIsPaused && GamePlayManager.GameState == RoundState.GAME_STARTED && player != null && player.LifeValue > 0)
        {
            healthTimer -= Time.deltaTime;

            if (healthTimer > 0)
            {
                // Remaining share of totalTime scaled to 100: with totalTime 100 and 25 s elapsed,
                // healthTimer is 75 and 75 is passed to DrainHealth.
                float healthPoints = (100 * (healthTimer / totalTime));
                player.DrainHealth(healthPoints);
            }
            else
            {
                ChallengeFailed();
            }
        }
    }

    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);

        healthTimer = totalTime;
        player = gameplayManager.PlayerManager.Player as Player;
    }

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }
}
