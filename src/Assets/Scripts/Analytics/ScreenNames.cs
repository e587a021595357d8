// The screens the analytics know. EventBuilder.Build(IS) moves currentScreen to lastScreen and sets the new one.
// A screen that is also an analytics category has the same name in AdCategories.IS.
public class ScreenNames
{
    public enum IS
    {
        UNTRACKED,
        TITLE_SCREEN,
        DAILY_BONUS,
        FIGHT_TAB_MM,
        WEAPONS_TAB_MM,
        GEMS_TAB_MM,
        DAILY_TAB_MM,
        GEMS_MM,
        GEMS_GP,
        FB_LOGIN_POPUP,
        CHICKEN_BUY_POPUP,
        NO_INTERNET_POPUP,
        NOT_ENOUGH_GEMS_POPUP,
        NOT_ENOUGH_ILLUMI_POPUP,
        UNLOCK_EXPLAIN_POPUP,
        CONTINUE_POPUP,
        SETTINGS_MM,
        SETTINGS_GP,
        SUPPORT_MM,
        CREDITS_MM,
        WEAPON_SELECT_MM,
        WEAPON_SELECT_GP,
        WEAPON_EQUIP_MM,
        WEAPON_EQUIP_GP,
        WEP_SLOT_UNLOCK_MM,
        WEP_SLOT_UNLOCK_GP,
        BEAST_EQUIP_MM,
        BEAST_EQUIP_GP,
        MISSIONS_MM,
        MISSIONS_GP,
        PAUSE_GP,
        COMPLETE_STORY_GP,
        SCORE_STORY_GP,
        GAME_OVER_STORY_GP,
        DAILY_DEAL_MM,
        WEAPONS_COLLECTION_MM,
        OFFERS_MM,
        WEAPONS_SHOP_MM,
        WEAPON_BOX_MM,
        ROUND_SELECT_LABS_MM,
        ROUND_SELECT_SEWERS_MM,
        ROUND_SELECT_GAMES_CON_MM,
        ROUND_SELECT_TOWER_MM,
        DAILY_START_GP
    }

    public static IS currentScreen = IS.UNTRACKED;
    public static IS lastScreen = IS.UNTRACKED;
}
