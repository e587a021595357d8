/// <summary>
/// The platform leaderboard IDs the game can name; this enum has one value.
/// </summary>
public enum PlatformLeaderboardsId
{
    obrotra_leaderboard_1
}
