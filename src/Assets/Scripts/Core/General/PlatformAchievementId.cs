/// <summary>
/// Lists five platform achievement ids, named obrotra_achievement_1 to obrotra_achievement_5.
/// </summary>
public enum PlatformAchievementId
{
    obrotra_achievement_1,
    obrotra_achievement_2,
    obrotra_achievement_3,
    obrotra_achievement_4,
    obrotra_achievement_5
}
