/*
 * Completes when all enemies have died, but fails as soon as any enemy dies from a damage type
 * other than ELECTRICITY; no timer is used.
 */
using UnityEngine;

public class ShockingPerformance : DailyChallenge
{
    private void OnEnable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    private void OnDisable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        if (damageType != DamageType.ELECTRICITY)
        {
            ChallengeFailed();
        }
    }
}
