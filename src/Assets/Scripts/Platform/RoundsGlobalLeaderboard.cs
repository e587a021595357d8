/*
 * Follows the same flow as the Facebook handler, but for the global board. Each round's entries
 * become LeaderboardFBEntry items, listeners are told per round, and the round-keyed dictionary is
 * saved through SaveGlobalLeaderboard. Display names are built from the first name and the surname
 * initial. Each entry's level is the round id, because global scores carry no level of their own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoundsGlobalLeaderboard
{
    #region Fields

    public delegate void LeaderBoardsRoundecievedDelegate(string scene, List<LeaderboardFBEntry> list);
    public event LeaderBoardsRoundecievedDelegate OnLeaderboardsRecieved;

    private GameManager gameManager;

    #endregion

    #region Constructors

    public RoundsGlobalLeaderboard(GameManager gameManager)
    {
        this.gameManager = gameManager;
    }

    #endregion

    #region Methods

    public void LeaderboardsRecieved(string json)
    {
        RecievedLeadeboards result = JsonUtility.FromJson<RecievedLeadeboards>(json);

        Dictionary<String, List<LeaderboardFBEntry>> roundLeaderboard = new Dictionary<string, List<LeaderboardFBEntry>>();
        foreach (var entry in result.result)
        {
            List<LeaderboardFBEntry> leaderboardsEntries = new List<LeaderboardFBEntry>();

            foreach (var entries in entry.entries)
            {
                // Example: first_name "A" and surname_initial "B" give "A B". If one part is null,
                // that part is empty and the space is kept.
                string playerName = entries.first_name + " " + entries.surname_initial;
                // The round id is passed as the level, unlike the Facebook handler, which uses a
                // per-score level.
                LeaderboardFBEntry leaderEntry = new LeaderboardFBEntry(playerName, entries.score, entries.facebook_id, entry.id);
                leaderboardsEntries.Add(leaderEntry);
            }

            if (OnLeaderboardsRecieved != null)
            {
                this.OnLeaderboardsRecieved(entry.id, leaderboardsEntries);
            }

            // A repeated round id throws on Add, as in the Facebook handler, and then the save is
            // skipped.
            roundLeaderboard.Add(entry.id, leaderboardsEntries);
        }

        gameManager.leaderboardsLoader.SaveGlobalLeaderboard(roundLeaderboard);
    }

    public void GetLeaderboards()
    {
        // The response arrives as getGlobalLeaderboard in AmazonManager and comes back to
        // LeaderboardsRecieved.
        gameManager.amazonManager.platform.Execute.GetGlobalLeaderboard();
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
        public Entries[] entries;
    }

    [Serializable]
    public class Entries
    {
        public int score;
        public string facebook_id;
        public string first_name;
        public string surname_initial;
    }

    #endregion    
}
