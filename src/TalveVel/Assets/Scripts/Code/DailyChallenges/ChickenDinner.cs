/*
 * Timed challenge. Init finds the scene's ChallengeTimer and sets it to timeLimit, and round start
 * runs it. Expiry fails the challenge. Killing all enemies first completes it and pauses the
 * timer.
 */
using UnityEngine;

public class ChickenDinner : DailyChallenge
{
    public float timeLimit;
    private ChallengeTimer timer;

    protected void OnEnable()
    {
        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;
    }

    protected void OnDisable()
    {
        ChallengeTimer.Event_TimeFinished -= ChallengeTimer_Event_TimeFinished;
    }

    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);

        // Cached, so repeated Init calls skip the scene search.
        if (timer == null)
        {
            timer = FindObjectOfType<ChallengeTimer>();
        }

        timer.SetTimer(timeLimit);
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
