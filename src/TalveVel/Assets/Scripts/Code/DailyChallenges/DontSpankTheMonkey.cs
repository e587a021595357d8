/*
 * Challenge to kill every enemy except those named "Makeup Monkey". At round start it counts the
 * non-monkey active entities. Each non-monkey death adds one to counter, and any monkey death
 * fails the challenge.
 */
using UnityEngine;

public class DontSpankTheMonkey : DailyChallenge
{
    private int enemiesToKill;
    private int counter;

    void OnEnable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    void OnDisable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    protected override void GameStarted()
    {
        foreach (EnemyBase entity in gameplayManager.SwarmManager.ActiveEntities)
        {
            if (entity.Name != "Makeup Monkey")
            {
                enemiesToKill++;
            }
        }
    }

    void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
         if(enemy.Name == "Makeup Monkey"){
            ChallengeFailed();
        }else{
          counter++;
        }

        // Completes when the counts match. For example, with four non-monkeys the fourth kill
        // completes. The check also runs after a monkey death.
        if (counter == enemiesToKill)
        {
            ChallengeCompleted();
        }
    }
}
