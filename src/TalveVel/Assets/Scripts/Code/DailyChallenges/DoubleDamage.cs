using UnityEngine;

public class DoubleDamage : DailyChallenge
{
    private int counter;
    public float seconds = 1f;

    private float startTime;
    private bool firstEnemyKilled;
    private bool challengeStarted;

    protected void OnEnable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    private void Update(){

        if ( challengeStarted && firstEnemyKilled && Time.time - startTime > seconds) {
            challengeStarted = false;
            ChallengeFailed();
        }
    }

    protected void OnDisable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    protected override void GameStarted()
    {
        base.GameStarted();
        challengeStarted = true;
    }


    protected override void AllEnemiesDied()
    {
        challengeStarted = false;
        ChallengeCompleted();
    }

    void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        if (startTime == 0)
        {
            startTime = Time.time;
            counter++;
            firstEnemyKilled = true;
        }
        else 
        {     
            if (Time.time - startTime > seconds)
            {
                challengeStarted = false;
                ChallengeFailed();
            }
            else
            {
                counter++;
                startTime = Time.time;
            }
        }

        if (counter == seconds)
        {
            startTime = Time.time;
        }
    }
}
