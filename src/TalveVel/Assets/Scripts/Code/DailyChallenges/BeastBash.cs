/*
 * Challenge in which every kill must happen while the player is in BEAST state, under a timer.
 * Init also listens for beast-mode transformations. Switching to BEAST resets the timer to its
 * full length if it hasn't started yet. A kill outside BEAST fails the challenge and pauses the
 * timer, and expiry also fails it. All enemies dying completes it and pauses the timer.
 */
using UnityEngine;

public class BeastBash : DailyChallenge
{
    public float seconds;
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

    protected void OnDestroy()
    {
        // Removes this object's Eve listeners when it is destroyed.
        Eve.CancelListener(this, "BeastBash");
    }

    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);
        Eve.Listen<E_TransformToBeastMode>(StartCounter, this);

        if (timer == null)
        {
            timer = FindObjectOfType<ChallengeTimer>();
        }

        timer.SetTimer(seconds);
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

    private void StartCounter(BaseEvent bEvent)
    {
        E_TransformToBeastMode e_Transform = (E_TransformToBeastMode)bEvent;

        if (e_Transform.State == OBROTRAState.BEAST)
        {
            // Once the timer runs, later transformations don't reset it.
            if (!timer.TimerHasStarted)
            {
                timer.SetTimer(seconds);
            }
        }
        else if (e_Transform.State == OBROTRAState.WICKED)
        {
        }
    }

    void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        // The check reads the player's state at the moment of each death.
        if (PlayerManager.StateOfOBROTRA != OBROTRAState.BEAST)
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
