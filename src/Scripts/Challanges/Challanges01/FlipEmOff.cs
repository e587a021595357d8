/*
 * Runs a timed challenge in which every enemy must die to a flip kick. A death by any other damage
 * type fails it and pauses the timer, all enemies dying completes it, and the timer running out
 * fails it. Both handlers hang off static events, so each subscription made in OnEnable must be
 * undone in OnDisable.
 */
using UnityEngine;

public class FlipEmOff : DailyChallenge
{
    public float timeLimit = 10;

    private ChallengeTimer timer;

    private void OnEnable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;
    }

    private void OnDisable()
    {
        ChallengeTimer.Event_TimeFinished -= ChallengeTimer_Event_TimeFinished;
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);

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

    /// <summary>
    /// Each death is checked on its own, so one kill of another type among many fails the whole
    /// run.
    /// </summary>
    void EnemyBase_Event_Enemy_Died_By_Damage_Type (EnemyBase enemy, DamageType damageType)
    {
        if (damageType != DamageType.FLIP_KICK)
        {
            ChallengeFailed();
            timer.PauseTimer(true);
        }
    }

    void ChallengeTimer_Event_TimeFinished()
    {
        ChallengeFailed();
    }
}
