/*
 * Clear all enemies without being hit by acid: only ACID hits on the player fail the run, other
 * damage types are ignored, and all enemies dying completes it.
 */
using UnityEngine;

public class WhatADrip : DailyChallenge 
{
    private void OnEnable()
    {
        Player.Event_PlayerGot_Hit_By_Damage_Type += Player_Event_PlayerGot_Hit_By_Damage_Type;
    }

    private void OnDisable()
    {
        Player.Event_PlayerGot_Hit_By_Damage_Type -= Player_Event_PlayerGot_Hit_By_Damage_Type;
    }

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    void Player_Event_PlayerGot_Hit_By_Damage_Type(DamageType damageType)
    {
        if (damageType == DamageType.ACID)
        {
            ChallengeFailed();
        }
    }
}
