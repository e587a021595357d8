/*
 * Challenge in which each kill must follow the previous one within seconds. The first kill starts
 * the clock. Each later kill either restarts it or, if it comes too late, fails. Update also fails
 * the challenge when the gap passes with no kill while the round runs. The challengeStarted flag
 * is cleared at round completion and when no living enemy remains.
 */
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

        // firstEnemyKilled stops the clock from running before any kill.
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
        // A startTime of zero marks that no kill has happened yet.
        if (startTime == 0)
        {
            startTime = Time.time;
            counter++;
            firstEnemyKilled = true;
        }
        else 
        {     
            // For example, with seconds 1: a kill at 5.0 starts the clock, a kill at 5.8 restarts
            // it, and a kill at 7.0 is 1.2 late and fails.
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

        // The last enemy is down: no next kill to wait for; the round's end completes the challenge.
        if (!gameplayManager.SwarmManager.ActiveEntities.Exists(e => e is EnemyBase && ((EnemyBase)e).LifeValue > 0))
        {
            challengeStarted = false;
        }

        if (counter == seconds)
        {
            startTime = Time.time;
        }
    }
}
