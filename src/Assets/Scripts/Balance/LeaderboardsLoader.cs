/*
 * Caches two sets of per-scene leaderboards in the "data10" save slot: a global round set and a
 * Facebook set. LeaderboardCache is the stored root. Each Leaderboard holds a scene name and
 * SavedLeaderboardEntry copies of LeaderboardFBEntry values, and converts both ways. The save
 * methods replace a whole set from a scene-keyed dictionary and write it at once, and the read
 * methods rebuild such a dictionary from the stored lists. ValidateLeaderboardData loads the cache
 * on first access and falls back to an empty one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;


[Serializable]
[XmlRoot("LeaderboardCache")]
public class LeaderboardCache
{
    public List<Leaderboard> roundLeaderboard = new List<Leaderboard>();
    public List<Leaderboard> facebookleaderboard = new List<Leaderboard>();
}

[Serializable]
public class Leaderboard
{
    public string scene;
    public List<SavedLeaderboardEntry> list = new List<SavedLeaderboardEntry>();


    /// <summary>
    /// Parameterless constructor so serializers that create objects without arguments can build a
    /// Leaderboard.
    /// </summary>
    public Leaderboard()
    {
    }

    /// <summary>
    /// Converts each entry into a SavedLeaderboardEntry in input order; a null entries list throws
    /// when iterated.
    /// </summary>
    public Leaderboard(string scene, List<LeaderboardFBEntry> entries)
    {
        this.scene = scene;

        foreach (var entry in entries)
        {
            SavedLeaderboardEntry saveData = new SavedLeaderboardEntry(entry);
            list.Add(saveData);
        }
    }

    /// <summary>
    /// Builds new LeaderboardFBEntry objects on each call, in stored order, so callers get fresh
    /// objects rather than the cached entries.
    /// </summary>
    public List<LeaderboardFBEntry> GetLeaderboardEntries()
    {
        List<LeaderboardFBEntry> entries = new List<LeaderboardFBEntry>();
        foreach (var savedScore in list)
        {
            LeaderboardFBEntry entry = new LeaderboardFBEntry(savedScore.playerName, savedScore.score,
                savedScore.facebookId, savedScore.scene);
            entries.Add(entry);
        }
        return entries;
    }
}

[Serializable]
public class SavedLeaderboardEntry
{
    public string playerName;
    public string facebookId;
    public string scene;
    public int score;

    public SavedLeaderboardEntry()
    {
    }

    public SavedLeaderboardEntry(LeaderboardFBEntry entry)
    {
        playerName = entry.Name;
        facebookId = entry.FacebookID;
        score = entry.Score;
        scene = entry.Scene;
    }
}

public class LeaderboardsLoader 
{
    private LeaderboardCache leaderboardsData;
    /// <summary>
    /// Static flag shared by all instances; ValidateLeaderboardData sets it after its first read,
    /// whether storage held a cache or not.
    /// </summary>
    private static bool _isDatabaseLoaded = false;

    public LeaderboardCache Leaderboards
    {
        get
        {
            ValidateLeaderboardData();
            return leaderboardsData;
        }
    }

    public void LoadDatabase()
    {
        if (!_isDatabaseLoaded)
        {
            ValidateLeaderboardData();
            // ValidateLeaderboardData has already filled leaderboardsData, so this call only
            // writes that cache to storage when no saved file exists.
            LoadDataLocally();
            _isDatabaseLoaded = true;
        }
    }

    public void SaveGlobalLeaderboard(Dictionary<string,List<LeaderboardFBEntry>> RoundsLeaderboard)
    {
        ValidateLeaderboardData();
        // The whole round set is replaced, so scenes missing from the new dictionary drop out of
        // the cache.
        leaderboardsData.roundLeaderboard = new List<Leaderboard>();

        foreach (var RoundLeaderboard in RoundsLeaderboard)
        {
            Leaderboard saveData = new Leaderboard(RoundLeaderboard.Key, RoundLeaderboard.Value);
            leaderboardsData.roundLeaderboard.Add(saveData);
        }

        Save();
    }

    public void SaveFacebooklLeaderboard(Dictionary<string, List<LeaderboardFBEntry>> facebookLeaderboard)
    {
        ValidateLeaderboardData();
        leaderboardsData.facebookleaderboard = new List<Leaderboard>();

        foreach (var roundLeaderboard in facebookLeaderboard)
        {
            Leaderboard saveData = new Leaderboard(roundLeaderboard.Key, roundLeaderboard.Value);
            leaderboardsData.facebookleaderboard.Add(saveData);
        }

        Save();
    }

    public Dictionary<string, List<LeaderboardFBEntry>> RoundsLeaderboard()
    {
        ValidateLeaderboardData();
        Dictionary<string, List<LeaderboardFBEntry>> RoundLeaderboards = new Dictionary<string, List<LeaderboardFBEntry>>();

        for (int i = 0; i < leaderboardsData.roundLeaderboard.Count; i++)
        {
            string levelName = leaderboardsData.roundLeaderboard[i].scene;
            List<LeaderboardFBEntry> leaderboardEntries = leaderboardsData.roundLeaderboard[i].GetLeaderboardEntries();

            // Dictionary.Add throws on a repeated key, so each stored round leaderboard must have
            // a distinct scene.
            RoundLeaderboards.Add(levelName, leaderboardEntries);

        }

        return RoundLeaderboards;
    }

    public Dictionary<string, List<LeaderboardFBEntry>> FacebookLeaderboard()
    {
        ValidateLeaderboardData();
        Dictionary<string, List<LeaderboardFBEntry>> globalLeaderboard = new Dictionary<string, List<LeaderboardFBEntry>>();

        for (int i = 0; i < leaderboardsData.facebookleaderboard.Count; i++)
        {
            string levelName = leaderboardsData.facebookleaderboard[i].scene;
            List<LeaderboardFBEntry> leaderboardEntries = leaderboardsData.facebookleaderboard[i].GetLeaderboardEntries();

            globalLeaderboard.Add(levelName, leaderboardEntries);

        }

        return globalLeaderboard;
    }

    private void Save()
    {
        MobileSaveLoadManager.SaveData<LeaderboardCache>("data10", leaderboardsData);
    }

    #region Loaders
    private void LoadDataLocally()
    {
        LeaderboardCache Data = MobileSaveLoadManager.LoadData<LeaderboardCache>("data10");
        if (Data == null)
        {
            MobileSaveLoadManager.SaveData<LeaderboardCache>("data10", leaderboardsData);
        }
    }

  

    #endregion

    #region Private Methods

 

    private void ValidateLeaderboardData()
    {
        if (!_isDatabaseLoaded)
        {
            if (leaderboardsData == null)
            {
                // Storage is read only while leaderboardsData is null; when it returns null, an
                // empty cache is used instead.
                leaderboardsData = MobileSaveLoadManager.LoadData<LeaderboardCache>("data10");
                _isDatabaseLoaded = true;

            }
            if (leaderboardsData == null)
            {
                leaderboardsData = new LeaderboardCache();
                _isDatabaseLoaded = true;
            }

        }
    }

    #endregion
}
