//Where the round is; sent with E_RoundState and kept in GamePlayManager.GameState
public enum RoundState
{
    INTRO_STARTED,
    INTRO_FINISHED,
    GAME_STARTED,
    ALL_ENEMIES_DIED,
    PRE_COMPLETE,
    GAME_COMPLETED,
    GAME_LOST,
    PLAYER_DIED,
    PLAYER_RESSURECTED
}
