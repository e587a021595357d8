/*
 * Keeps the player's daily challenge state. On first use it reads the challenge ID list from
 * Resources and the saved ChallengesProgress, wipes the progress once a day has passed, then
 * derives today's IDs; when the saved list is empty it picks three new ones by a day-seeded random
 * draw. Most public members call Init first, so loading is lazy and happens once until
 * UnloadDatabase resets it. Card lookups turn an ID into its index in the loaded ID list and use
 * that index into separate Resources lists, so those lists must share its order. Each change is
 * written straight back under the same save key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("Completed Missions")]
[Serializable]
public class ChallengesProgress 
{
    public bool showedExplanationPopup;
    /// <summary>
    /// Set at construction, so a freshly created progress counts as updated now and is not reset on
    /// the same load.
    /// </summary>
    public DateTime lastUpdatedDay = DateTime.UtcNow;

    [XmlArray("Challenges")]
    [XmlArrayItem("Challenge")]
    public List<ChallengeData> challenges = new List<ChallengeData>();

    public FinalChallengeCard finalChallenge = new FinalChallengeCard();
}

[Serializable]
public class ChallengeData
{
    public bool completed;
    public bool claimed;
    public string id = string.Empty;

    /// <summary>
    /// The parameterless constructor lets XmlSerializer create instances when reading the list
    /// back.
    /// </summary>
    public ChallengeData()
    { }

    public ChallengeData(string ID)
    {
        id = ID;
    }
}

[Serializable]
public class FinalChallengeCard
{
    public bool claimed;
}

public class ChallengeLoader
{
    private bool isInitialized;

    private List<ChallengeID> challengeIDs;
    private ChallengesProgress challengesProgress;

    /// <summary>
    /// Today's unclaimed IDs; ClaimChallenge removes entries as they are claimed.
    /// </summary>
    private List<string> todaysIDs = new List<string>();

    public bool HasShowedPopUp
    {
        get
        {
            Init();

            return challengesProgress.showedExplanationPopup;
        }
    }

    public List<string> TodaysIds
    {
        get
        {
            Init();

            return todaysIDs;
        }
    }

    public bool FinalCardHasBeenClaimed
    {
        get
        {
            Init();

            return challengesProgress.finalChallenge.claimed;
        }
    }

    public void Init()
    {
        if (isInitialized == false)
        {
            Load();
            isInitialized = true;
        }
    }

    /// <summary>
    /// Clearing challengeIDs matters because Load appends to an existing list, and isInitialized
    /// false makes the next access reload everything. Only valid after a load, since these fields
    /// are null before the first Init.
    /// </summary>
    public void UnloadDatabase()
    {
        challengeIDs.Clear();
        todaysIDs.Clear();
        challengesProgress.challenges.Clear();
        challengesProgress = null;

        isInitialized = false;
    }

    public void PopUpShowed()
    {
        Init();

        challengesProgress.showedExplanationPopup = true;

        MobileSaveLoadManager.SaveData<ChallengesProgress>("data9", challengesProgress);
    }

    public void ClaimChallenge(string id)
    {
        Init();

        // An unknown id leaves both today's list and the save untouched.
        ChallengeData challenge = challengesProgress.challenges.Find(item => item.id == id);

        for(int i = 0; i < todaysIDs.Count; ++i)
        {
            if(challenge != null && challenge.id == todaysIDs[i])
            {
                todaysIDs.Remove(challenge.id);
            }
        }

        if (challenge != null)
        {
            challenge.claimed = true;
            MobileSaveLoadManager.SaveData<ChallengesProgress>("data9", challengesProgress);
        }
    }

    public void ClaimFinalChallenge()
    {
        challengesProgress.finalChallenge.claimed = true;
        MobileSaveLoadManager.SaveData<ChallengesProgress>("data9", challengesProgress);
    }

    public bool IsChallengeCompleted(string id)
    {
        Init();

        foreach (ChallengeData challenge in challengesProgress.challenges)
        {
            if (challenge.id == id && challenge.completed == true)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsChallengeClaimed(string id)
    {
        Init();

        foreach (ChallengeData challenge in challengesProgress.challenges)
        {
            if (challenge.id == id && challenge.claimed == true)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Counts entries that are not both completed and claimed, plus one for an unclaimed final
    /// card. For example, one claimed, one completed but unclaimed, one open and the final card
    /// unclaimed gives 2 + 1 = 3.
    /// </summary>
    public int UncompletedChallenges()
    {
        Init();

        int uncompletedChallenges = 0;

        foreach(ChallengeData challenge in challengesProgress.challenges)
        {
            if(challenge.completed == false || (challenge.completed == true && challenge.claimed == false))
            {
                uncompletedChallenges++;
            }
        }

        if(challengesProgress.finalChallenge.claimed == false)
        {
            uncompletedChallenges++;
        }

        return uncompletedChallenges;
    }

    public int ClaimedChallenges()
    {
        Init();

        int claimedChallenges = 0;

        foreach (ChallengeData challenge in challengesProgress.challenges)
        {
            if (challenge.claimed == true)
            {
                claimedChallenges++;
            }
        }

        return claimedChallenges;
    }

    public ChallengeInfo GetCardChallengeInfo(string id)
    {
        Init();

        // The asset is indexed by the position of id in challengeIDs, so an id missing from that
        // list gives -1 and the indexing throws.
        ChallengeInfoList list = Resources.Load<ChallengeInfoList>("Challenges/ChallengeInfo");
        int index = 0;

        if (list != null)
        {
            index = challengeIDs.FindIndex(item => item.id == id);
        }

        return list.challenges[index];
    }

    public ChallengeBackgrounds GetCardChallengeBackground(string id)
    {
        Init();

        ChallengeBackgroundList list = Resources.Load<ChallengeBackgroundList>("Challenges/ChallengeBackgroundsList");
        int index = 0;

        if (list != null)
        {
            index = challengeIDs.FindIndex(item => item.id == id);
        }

        Resources.UnloadAsset(list);

        return list.challenges[index];
    }

    public ChallengeCore GetChallenge(string id)
    {
        Init();

        ChallengeListCore list = Resources.Load<ChallengeListCore>("Challenges/ChallengeListCore");
        int index = 0;

        if (list != null)
        {
            index = challengeIDs.FindIndex(item => item.id == id);
        }

        // The entry is read before the asset is unloaded.
        ChallengeCore core = list.challenges[index];

        Resources.UnloadAsset(list);

        return core;
    }

    public void ChallengeCompleted(string id)
    {
        Init();

        // An id not among today's saved entries is ignored and nothing is saved.
        int index = challengesProgress.challenges.FindIndex(item => item.id == id);

        if (index != -1)
        {
            challengesProgress.challenges[index].completed = true;
            MobileSaveLoadManager.SaveData<ChallengesProgress>("data9", challengesProgress);
        }
    }

    private void InitTodaysChallanges()
    {
        // With saved entries, today's list is rebuilt from those not both completed and claimed,
        // the same test UncompletedChallenges uses. An empty list means a new day or a first run,
        // so three fresh IDs are drawn, stored and saved with the final card reset.
        if (challengesProgress.challenges.Count > 0)
        {
            foreach (ChallengeData data in challengesProgress.challenges)
            {
                if ((data.completed == true && data.claimed == false) || data.completed == false)
                {
                    todaysIDs.Add(data.id);
                }
            }
        }
        else
        {
            todaysIDs = SelectTodaysChallenges();

            foreach (string id in todaysIDs)
            {
                ChallengeData newData = new ChallengeData(id);
                challengesProgress.challenges.Add(newData);
            }

            challengesProgress.finalChallenge.claimed = false;
            MobileSaveLoadManager.SaveData<ChallengesProgress>("data9", challengesProgress);
        }
    }

    private List<string> SelectTodaysChallenges()
    {
        int dayOfYear = DateManager.DayOfYear();

        // Seeding with the day of year repeats the draw for the same day and the same ID list on a
        // given runtime.
        System.Random random = new System.Random(dayOfYear);

        List<string> ids = new List<string>();

        foreach (ChallengeID challenge in challengeIDs)
        {
            if (challenge.includeInTheBuild == true)
            {
                ids.Add(challenge.id);
            }
        }

        List<string> newList = new List<string>();

        // Draws without replacement by removing each pick: with five eligible IDs the ranges are
        // 0-4, then 0-3, then 0-2. At least three IDs must be marked includeInTheBuild, or
        // indexing the emptied list throws.
        for (int i = 0; i < 3; ++i)
        {
            int newIndex = random.Next(0, ids.Count);
            newList.Add(ids[newIndex]);
            ids.RemoveAt(newIndex);
        }
 
        return newList;
    }

    private void Load()
    {
        // IDs are appended, so the list must be empty here; UnloadDatabase clears it before a
        // reload.
        if (challengeIDs == null)
        {
            challengeIDs = new List<ChallengeID>();
        }

        ChallengeList list = Resources.Load<ChallengeList>("Challenges/ChallengeList");

        if (list != null)
        {
            foreach (ChallengeID id in list.challenges)
            {
                challengeIDs.Add(id);
            }
        }

        Resources.UnloadAsset(list);

        // Missing save data falls back to a new progress object stamped with the current time.
        challengesProgress = MobileSaveLoadManager.LoadData<ChallengesProgress>("data9");

        if (challengesProgress == null)
        {
            challengesProgress = new ChallengesProgress();
        }

        DateTime lastUpdatedDate = challengesProgress.lastUpdatedDay;
        int daysPassed = DateManager.DaysSince(lastUpdatedDate);

        // A positive day count since the last stamp clears the entries and the final card, which
        // makes InitTodaysChallanges draw a new set below.
        if (daysPassed > 0)
        {
            challengesProgress.lastUpdatedDay = DateTime.UtcNow;
            challengesProgress.challenges.Clear();
            challengesProgress.finalChallenge.claimed = false;
            MobileSaveLoadManager.SaveData<ChallengesProgress>("data9", challengesProgress);
        }

        InitTodaysChallanges();

    }
}
