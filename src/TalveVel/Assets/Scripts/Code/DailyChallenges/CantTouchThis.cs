/*
 * Challenge that fails on any hit to the player, whatever the damage type, and completes when all
 * enemies die.
 */
using UnityEngine;

public class CantTouchThis : DailyChallenge
{
    void OnEnable()
    {
        Player.Event_PlayerGot_Hit_By_Damage_Type += Player_Event_PlayerGot_Hit_By_Damage_Type;
    }

    void OnDisable()
    {
        Player.Event_PlayerGot_Hit_By_Damage_Type -= Player_Event_PlayerGot_Hit_By_Damage_Type;
    }

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    void Player_Event_PlayerGot_Hit_By_Damage_Type(DamageType damageType)
    {
        ChallengeFailed();
    }
}
