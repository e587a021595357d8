/*
 * Runs a timed kill-all challenge with the player slowed: Init sets the scene's ChallengeTimer and
 * passes speedModifier to the player's move state, and GameStarted starts the countdown. All
 * enemies dying completes the run, and the timer's finish event fails it.
 */
using UnityEngine;

public class FeelingSluggish : DailyChallenge
{
    public float speedModifier = 0.5f;
    public float timeLimit = 10;
    private ChallengeTimer timer;
    private Player player;

    /// <summary>
    /// The timer's event is static, so the matching removal in OnDisable stops a disabled or
    /// destroyed challenge from still being called.
    /// </summary>
    protected void OnEnable()
    {
        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;
    }

    private void OnDisable()
    {
        ChallengeTimer.Event_TimeFinished -= ChallengeTimer_Event_TimeFinished;
    }

    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);

        if (timer == null)
        {
            timer = FindObjectOfType<ChallengeTimer>();
        }

        timer.SetTimer(timeLimit);
        
        player = gameplayManager.PlayerManager.Player as Player;
        player.moveState.SetSpeedModifier(speedModifier);
    }

    protected override void GameStarted()
    {
        timer.StartTimer();
    }

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
        timer.PauseTimer(true);
    }

    void ChallengeTimer_Event_TimeFinished()
    {
        ChallengeFailed();
    }
}
