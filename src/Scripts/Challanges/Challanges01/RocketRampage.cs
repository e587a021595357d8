/*
 * Survival challenge: at game start the timer starts and the launcher fires its configured
 * rockets. When the timer finishes, the run is completed, the launcher is told to stop and the
 * timer is paused. Nothing in this class fails the challenge.
 */
using UnityEngine;

public class RocketRampage : DailyChallenge 
{
    public RocketLauncher rocketLauncher;
    public int numberOfRockets = 50;
    /// <summary>
    /// Defaults to 0 unless set on the instance; it is passed as-is to SetTimer.
    /// </summary>
    public float timeLimit;
    public bool homming;
    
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

        rocketLauncher.Init(gameplayManager.PlayerManager.Player);
        rocketLauncher.SetLaunchInfo(numberOfRockets, homming);

        if (timer == null)
        {
            timer = FindObjectOfType<ChallengeTimer>();
        }

        timer.SetTimer(timeLimit);
    }

    protected override void GameStarted()
    {
        timer.StartTimer();
        rocketLauncher.LaunchRockets();
    }

    void ChallengeTimer_Event_TimeFinished()
    {
        ChallengeCompleted();
        rocketLauncher.StopSendingRockets();
        timer.PauseTimer(true);
    }
}
