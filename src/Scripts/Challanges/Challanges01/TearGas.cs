/*
 * Timed challenge in which every kill must come from a charge attack. A death by a different
 * damage type fails the run and pauses the timer, all enemies dying completes it and pauses the
 * timer, and the timer finishing fails it.
 */
using UnityEngine;

public class TearGas : DailyChallenge
{
    public float timeLimit = 10;

    private ChallengeTimer timer;

    protected void OnEnable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;
    }

    protected void OnDisable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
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
    /// Checked per death, so a single kill of another type fails the run.
    /// </summary>
    void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        if (damageType != DamageType.CHARGE_ATTACK)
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
