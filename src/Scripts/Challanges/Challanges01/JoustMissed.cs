/*
 * Times a challenge that is completed when the jouster is knocked off. It fails when the timer
 * runs out, or when every enemy counted at game start has died first. Deaths of any damage type
 * count against a total taken in GameStarted, so the total reflects the spawned swarm rather than
 * the state during Init.
 */
using UnityEngine;

public class JoustMissed : DailyChallenge
{
    public float timeLimit = 10;

    private ChallengeTimer timer;
    private int counter;
    private int totalCounter;

    protected void OnEnable()
    {
        HoboBrain.Event_JousterKnockedOff += HoboBrain_Event_JousterKnockedOff;

        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    protected void OnDisable()
    {
        HoboBrain.Event_JousterKnockedOff -= HoboBrain_Event_JousterKnockedOff;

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
        totalCounter = gameplayManager.SwarmManager.ActiveEntities.Count;
        timer.StartTimer();
    }

    void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        // Example: with 4 active entities at start, the fourth death of any kind fails the run; a
        // knock-off before that completes it.
        counter++;

        if (counter == totalCounter)
        {
            ChallengeFailed();
            timer.PauseTimer(true);
        }
    }

    void HoboBrain_Event_JousterKnockedOff()
    {
        ChallengeCompleted();
        timer.PauseTimer(true);
    }

    void ChallengeTimer_Event_TimeFinished()
    {
        ChallengeFailed();
    }
}
