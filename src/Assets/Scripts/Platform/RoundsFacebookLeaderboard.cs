/*
 * Turns a Facebook leaderboard response into one list of entries per round. LeaderboardsRecieved
 * parses the JSON and builds a LeaderboardFBEntry for each score. It raises OnLeaderboardsRecieved
 * for each round as it goes, then hands the whole round-keyed dictionary to the leaderboards
 * loader to be saved. GetLeaderboards only sends the request; the answer returns through
 * AmazonManager's getLeaderboard response.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoundsFacebookLeaderboard
{
    #region Fields

    public delegate void LeaderBoardsRoundecievedDelegate(string scene, List<LeaderboardFBEntry> list);
    public event LeaderBoardsRoundecievedDelegate OnLeaderboardsRecieved;

    private GameManager gameManager;

    #endregion

    #region Constructors

    public RoundsFacebookLeaderboard(GameManager gameManager)
    {
        this.gameManager = gameManager;
    }

    #endregion

    #region Methods

    public void LeaderboardsRecieved(string json)
    {
        RecievedLeadeboards result = JsonUtility.FromJson<RecievedLeadeboards>(json);

        Dictionary<String, List<LeaderboardFBEntry>> roundLeaderboard = new Dictionary<string, List<LeaderboardFBEntry>>();
        // Round ids must be unique. Dictionary.Add throws on a repeated id, which stops the save
        // below after listeners for earlier rounds have already been notified.
        foreach (var entry in result.result)
        {
            List<LeaderboardFBEntry> leaderboardsEntries = new List<LeaderboardFBEntry>();

            foreach (var entries in entry.scores)
            {
                // Each entry keeps the level the backend attached to that score, not the round id.
                LeaderboardFBEntry leaderEntry = new LeaderboardFBEntry(entries.name, entries.score, entries.facebook_id, entries.level);
                leaderboardsEntries.Add(leaderEntry);
            }

            if (OnLeaderboardsRecieved != null)
            {
                // Listeners get each round before the combined dictionary is saved.
                this.OnLeaderboardsRecieved(entry.id, leaderboardsEntries);
            }

            roundLeaderboard.Add(entry.id, leaderboardsEntries);
        }

        // Persists all rounds in one call once every round has parsed.
        gameManager.leaderboardsLoader.SaveFacebooklLeaderboard(roundLeaderboard);
    }

    public void GetLeaderboards()
    {
        gameManager.amazonManager.platform.Execute.GetLeaderboard(null, 10);
    }

    #endregion

    #region JsonClasses

    [Serializable]
    public class RecievedLeadeboards
    {
        public RoundEntry[] result;
    }

    [Serializable]
    public class RoundEntry
    {
        public string id;
        public Entries[] scores;
    }

    [Serializable]
    public class Entries
    {
        public string level;
        public int score;
        public string name;
        public string facebook_id;
        public bool thisisme;
    }

    #endregion    
}
