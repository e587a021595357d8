// The main menu panels; each MainMenuPanel child of MainMenuPanelNavigation has one. NONE is no panel.
public enum MainMenuPanelID
{
    NONE,
    ROUND_SELECTION,
    SLOT_SELECTION,
    WEAPONS_SELECTION,
    BEASTS_SELECTION,
    WEAPON_BOX,
    WEAPON_SHOP,
    WEAPON_COLLECTION,
    DAILY_DEAL,
    MEGA_DEALS,
    LEADERBOARDS,
    SETTINGS,
    SUPPORT,
    CREDITS,
    MISSIONS
}
