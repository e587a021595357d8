// The dialog ids the round scripts start and wait for (the same ids as DialogIDs).
public static class Dialogs
{
    /// <summary>
    /// Each constant is set from a DialogIDs constant, so that value must itself stay a
    /// compile-time constant. The labs boss entry is the one the Professor's arrival state starts.
    /// </summary>
    public const string LABS_BOSS_PART_1 = DialogIDs.LabsBoss;
    public const string LABS_BOSS_OUTRO_PART_1 = DialogIDs.LabsOutro;

    /// <summary>
    /// The sewers boss has one intro dialog and an outro in two parts.
    /// </summary>
    public const string SEWERS_BOSS_PART_1 = DialogIDs.SewersBoss;
    public const string SEWERS_BOSS_OUTRO_PART_1 = DialogIDs.SewersOutro1;
    public const string SEWERS_BOSS_OUTRO_PART_2 = DialogIDs.SewersOutro2;

    /// <summary>
    /// GamesCon has one intro, plus an intro and outro pair for each of rounds 3, 6, 9 and 10.
    /// </summary>
    public const string GAMESCON_INTRO_PART_1 = DialogIDs.GamesConIntro;
    public const string GAMESCON_Round_3_Intro = DialogIDs.GamesConRound3Intro;
    public const string GAMESCON_Round_3_Outro = DialogIDs.GamesConRound3Outro;
    public const string GAMESCON_Round_6_Intro = DialogIDs.GamesConRound6Intro;
    public const string GAMESCON_Round_6_Outro = DialogIDs.GamesConRound6Outro;
    public const string GAMESCON_Round_9_Intro = DialogIDs.GamesConRound9Intro;
    public const string GAMESCON_Round_9_Outro = DialogIDs.GamesConRound9Outro;
    public const string GAMESCON_Round_10_Intro = DialogIDs.GamesConRound10Intro;
    public const string GAMESCON_Round_10_Outro = DialogIDs.GamesConRound10Outro;
}
