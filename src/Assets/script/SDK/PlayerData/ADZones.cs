/*
 * Holds the ad zone names as string constants so code can refer to a zone by name. Because they
 * are const, each value is compiled directly into the code that uses it.
 */
using UnityEngine;


public class ADZones
{
    public const string MEGA_DEALS = "megadeal_rewarded";
    public const string SKIP_MISSION = "skip_rewarded";
    public const string REROLL_CARD = "pack_rewarded";
    public const string SLOT_UNLOCK = "wep_slot_unlock_rewarded";
    public const string MAIN_MENU = "mainmenu_inter";
    public const string GIVE_UP_STORY = "gameover_giveup";
    public const string RETRY_STORY = "gameover_retry";
    public const string GIVE_UP_ARENA = "gameover_giveup_arena";
    public const string RETRY_ARENA = "gameover_retry_arena";
    public const string CHALLENGE = "gamecomplete_custom";
    public const string SURVIVAL = "gamecomplete_survival";
    public const string SHOP_LEAVE = "exit_shop_noiap";
    public const string R_SHOP_LEAVE = "exit_roundshop_noiap";
    public const string FREE_CURRENCY = "megadeal_free_currency";
    public const string APP_START = "app_start";
    public const string SKIP_LOGIN = "skip_login";
}
