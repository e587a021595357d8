/*
 * Requires every enemy to be finished by a weapon. Init announces the allowed weapon set through a
 * gameplay event, any death not flagged IsKilledByWeapon fails the run, and all enemies dying
 * completes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponFinisher : DailyChallenge
{
    private void OnEnable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    private void OnDisable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);

        List<string> weaponIDs = new List<string>
        {
            "KATANA"
        };

        // A single-entry ID list, raised during Init before the round starts.
        Eve.TriggerEvent(new E_GameplayInitWeapons(weaponIDs));
    }

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        if(enemy.IsKilledByWeapon == false)
        {
            ChallengeFailed();
        }
    }
}
