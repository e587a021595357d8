/*
 * Challenge that fails only on FOOTBALL damage to the player and completes when all enemies die.
 */
using UnityEngine;

public class DodgeBall : DailyChallenge
{
    protected void OnEnable()
    {
        Player.Event_PlayerGot_Hit_By_Damage_Type += Player_Event_PlayerGot_Hit_By_Damage_Type;
    }

    protected void OnDisable()
    {
        Player.Event_PlayerGot_Hit_By_Damage_Type -= Player_Event_PlayerGot_Hit_By_Damage_Type;
    }

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    void Player_Event_PlayerGot_Hit_By_Damage_Type(DamageType damageType)
    {
        // Hits of every other damage type are ignored.
        if (damageType == DamageType.FOOTBALL)
        {
            ChallengeFailed();
        }
    }
}
