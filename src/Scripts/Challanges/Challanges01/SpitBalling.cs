/*
 * Dodge challenge: fireballs start at game start along with the timer. Surviving until the timer
 * finishes completes the run, and any hit on the player fails it. Both outcomes stop the launcher
 * and pause the timer.
 */
using UnityEngine;

public class SpitBalling : DailyChallenge 
{
    public PoopFireBallLauncher launcher;
    public float timeLimit = 10;

    private ChallengeTimer timer;

    protected void OnEnable()
    {
        Player.Event_PlayerGot_Hit_By_Damage_Type += Player_Event_PlayerGot_Hit_By_Damage_Type;
        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;
    }

    protected void OnDisable()
    {
        Player.Event_PlayerGot_Hit_By_Damage_Type -= Player_Event_PlayerGot_Hit_By_Damage_Type;
        ChallengeTimer.Event_TimeFinished -= ChallengeTimer_Event_TimeFinished;
    }

    /// <summary>
    /// Needs a ChallengeTimer already in the scene; ChallengeSceneManager creates one before this
    /// challenge when the challenge info has a timer.
    /// </summary>
    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);

        if (timer == null)
        {
            timer = FindObjectOfType<ChallengeTimer>();
        }

        timer.SetTimer(timeLimit);
        launcher.Init(gameplayManager);
    }

    protected override void GameStarted()
    {
        launcher.LaunchFireballs();
        timer.StartTimer();
    }

    void ChallengeTimer_Event_TimeFinished()
    {
        ChallengeCompleted();
        launcher.StopFireBalls();
        timer.PauseTimer(true);
    }

    /// <summary>
    /// The damage type is ignored: a hit of any kind counts as a failure.
    /// </summary>
    void Player_Event_PlayerGot_Hit_By_Damage_Type(DamageType damageType)
    {
        ChallengeFailed();
        launcher.StopFireBalls();
        timer.PauseTimer(true);
    }
}
