// The game's ad zones: the Heyzap tag of each, whether it rewards the player, and its daily cap.
public class AdsConfig
{
    public enum zones
    {
        TITLE_SCREEN,
        WEAPON_SELECT_FIGHT,
        GAMEOVER_HOME,
        GAMEOVER_RETRY,
        GAMECOMPLETE_HOME,
        GAMECOMPLETE_RETRY,
        CONTINUE_REWARDED,
        FREE_CURRENCY_REWAREDED,
        WEP_REROLL_REWAREDED,
        WEP_SLOT_UNLOCK_REWAREDED,
        SKIP_MISSION_REWARDED
    }

    public const int NO_CAP = -1;

    public static string GetTag(zones zone)
    {
        switch (zone)
        {
            case zones.TITLE_SCREEN: return ADZones.APP_START;
            case zones.WEAPON_SELECT_FIGHT: return ADZones.MAIN_MENU;
            case zones.GAMEOVER_HOME: return ADZones.GIVE_UP_STORY;
            case zones.GAMEOVER_RETRY: return ADZones.RETRY_STORY;
            case zones.FREE_CURRENCY_REWAREDED: return ADZones.MEGA_DEALS;
            case zones.WEP_REROLL_REWAREDED: return ADZones.REROLL_CARD;
            case zones.WEP_SLOT_UNLOCK_REWAREDED: return ADZones.SLOT_UNLOCK;
            case zones.SKIP_MISSION_REWARDED: return ADZones.SKIP_MISSION;
            default: return zone.ToString().ToLower(); // gamecomplete_home, gamecomplete_retry, continue_rewarded
        }
    }

    public static bool IsRewarded(zones zone)
    {
        return zone >= zones.CONTINUE_REWARDED;
    }

    // Views a day, from the game's settings; NO_CAP for the zones it does not limit.
    public static int GetDailyCap(zones zone, AmazonConfig config)
    {
        switch (zone)
        {
            case zones.FREE_CURRENCY_REWAREDED: return config.free_currency_rewarded;
            case zones.SKIP_MISSION_REWARDED: return config.skip_mission_rewarded;
            default: return NO_CAP;
        }
    }
}
