/*
 * Tab that wraps AllStarLeaderboard and a score summary. Init passes the GameManager down and sums
 * playerScore and OBROTRAScore over every LevelData once, so the totals reflect the data at Init.
 * Open and Close show or hide the tab together with its rows.
 */
using UnityEngine;

public class AllStartLeadeboardTab : MonoBehaviour
{
    public AllStarLeaderboard allStartLeaderboard;
    public PlayerLeaderboardScore myScore;

    private LevelLoader levelLoader;

    public void Init(GameManager gameManager)
    {
        levelLoader = gameManager.levelLoader;
        allStartLeaderboard.Init(gameManager);

        int playerScore = CalculateAllTimePlayerssScores();
        int enemyScore = CalculateAllTimeKSIsScores();
        myScore.Open(playerScore, enemyScore);
    }

    public void Open()
    {
        allStartLeaderboard.Open();
        gameObject.SetActive(true);
    }

    public void Close()
    {
        allStartLeaderboard.Close();
        gameObject.SetActive(false);
    }

    private int CalculateAllTimeKSIsScores()
    {
        // An empty LevelList gives 0 for both totals.
        int score = 0;

        foreach(LevelData data in levelLoader.LevelList)
        {
            score += data.OBROTRAScore;
        }

        return score;
    }

    private int CalculateAllTimePlayerssScores()
    {
        int score = 0;

        foreach (LevelData data in levelLoader.LevelList)
        {
            score += data.playerScore;
        }

        return score;
    }
}
