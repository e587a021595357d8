// The logo MainMenuTransitionManager shows while the shutters cover a panel change. NONE changes the panel at once.
public enum TransitionID
{
    NONE,
    LABS,
    SEWERS,
    GAME_CONVENTION,
    ILLUMINATI_TOWER,
    LEADERBOARDS,
    SLOT_SELECTION,
    WEAPON_BOX,
    WEAPON_SELECTION,
    BEASTS
}
