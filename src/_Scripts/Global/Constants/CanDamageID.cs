/*
 * Damage-source categories: PLAYER and PLAYER_USER alias Player, and static Owner starts as
 * Player.
 */
using UnityEngine;

public class CanDamageID
{
    public enum ID
    {
        Player,
        Enemy,
        Trap,
        Boss,
        UNIDENTIFIED,
        PLAYER_BULLET,
        PLAYER = Player,
        PLAYER_USER = Player
    }

    public static ID Owner = 0;
}
