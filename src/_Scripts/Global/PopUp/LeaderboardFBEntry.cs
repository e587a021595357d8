/*
 * Serializable leaderboard row. Name, score, facebookID and scene are serialized, while the
 * profile picture is a runtime-only Sprite set through SetPicture. After construction only the
 * score changes, through UpdateScore, which overwrites it without comparing.
 */
using UnityEngine;

[System.Serializable]
public class LeaderboardFBEntry
{
    [SerializeField]
    private string playerName;
    [SerializeField]
    private int playerScore;
    [SerializeField]
    private string facebookID;
    [SerializeField]
    private string scene;

    private Sprite profilePicture;

    /// <summary>
    /// Leaves the strings null and the score 0.
    /// </summary>
    public LeaderboardFBEntry()
    {
    }

    public LeaderboardFBEntry(string playerName, int playerScore, string facebookID, string scene)
    {
        this.playerName = playerName;
        this.playerScore = playerScore;
        this.facebookID = facebookID;
        this.scene = scene;
    }

    public string Name { get { return playerName; } }
    public int Score { get { return playerScore; } }
    public string FacebookID { get { return facebookID; } }
    public string Scene { get { return scene; } }
    public Sprite ProfilePicture { get { return profilePicture; } }

    public void SetPicture(Sprite picture)
    {
        this.profilePicture = picture;
    }

    public void UpdateScore(int score)
    {
        this.playerScore = score;
    }
}
