/*
 * Keeps the player's cloud user record in step with local game state. Each update method first
 * loads the locally saved AWSUser once (or starts a new one) and refreshes it from the game's
 * loaders through UpdateAWSUserData. It then applies its own change and uploads the record as JSON
 * with SaveUserData. DoesUserHasEntry handles a fetched record: with no online entry, the local
 * record is uploaded. An existing entry is merged at startup, or after a later login it is held
 * until OvewriteData is called from the overwrite pop-up. Merging goes through UserDataMerger,
 * writes the result back into the game's loaders and saves it locally.
 */
using SimpleJSON;
using System;
using System.Linq;
using UnityEngine;

public class UserDataHandler
{
    #region Fields

    private GameManager gameManager;
    /// <summary>
    /// UpdateAWSUserData mutates localUserSave in place, so each update accumulates into the same
    /// object. onlineUserSave keeps the last fetched record for OvewriteData.
    /// </summary>
    private AWSUser localUserSave;
    private AWSUser onlineUserSave;
    /// <summary>
    /// Set after the first load, so the save file is read only once per handler.
    /// </summary>
    private bool initialized;

    #endregion

    #region Constructor

    public UserDataHandler(GameManager gameManager)
    {
        this.gameManager = gameManager;
    }

    #endregion

    #region Methods

    public void DoesUserHasEntry(string jsonToken, bool isInit)
    {
        InitUserData();

        AmazonUser result = JsonUtility.FromJson<AmazonUser>(jsonToken);
        // Zero items means no cloud record exists yet, so the current local state is uploaded as
        // the first one.
        if (result.result.Items.Length == 0)
        {
            AWSUser localUser = UpdateAWSUserData(localUserSave);
            TryToSendData(localUser);
        }
        else
        {
            onlineUserSave = result.result.Items[0];
            // Is called on init only when the player is logged in. Should be false while
            // player is not logged in
            if (isInit)
            {
                MergeAndSubmit(onlineUserSave);
                gameManager.amazonManager.roundsFacebookLeaderboards.GetLeaderboards();
            }
            else
            {
                // After a later login, no merge happens here. The online record waits in
                // onlineUserSave until OvewriteData is called.
                gameManager.views.popUpManager.LoadPopUp("Overwrite Data PopUp", String.Empty, String.Empty, null, null);
            }
        }
    }

    /// <summary>
    /// With ovewrite true, the stored online record is merged and applied. Either way the Facebook
    /// leaderboards are then requested, matching the startup path.
    /// </summary>
    public void OvewriteData(bool ovewrite)
    {
        if (ovewrite)
        {
            MergeAndSubmit(onlineUserSave);
        }
        gameManager.amazonManager.roundsFacebookLeaderboards.GetLeaderboards();
    }

    /// <summary>
    /// Example: a video already seen twice goes to counter 3, its old lastTimeStamp moves to
    /// beforeLastTimeStamp, and lastTimeStamp becomes now. An unseen id gets a new entry with
    /// counter 1. Only the first matching entry is updated.
    /// </summary>
    public void UpdateADRewardedVideos(string videoID)
    {
        InitUserData();
        AWSUser userToSend = UpdateAWSUserData(localUserSave);
        bool found = false;
        foreach (var item in userToSend.adsWatched)
        {
            if (item.videoId == videoID)
            {
                item.counter += 1;
                item.beforeLastTimeStamp = item.lastTimeStamp;
                item.lastTimeStamp = DateTime.UtcNow;
                found = true;
                break;
            }
        }

        if (!found)
        {
            AWSAdsWatched userAd = new AWSAdsWatched(videoID);
            userToSend.adsWatched.Add(userAd);
        }

        TryToSendData(userToSend);
    }

    /// <summary>
    /// cost is added to the running hardCurrencySpend total and a dated purchase record is
    /// appended. Neither is capped or deduplicated here.
    /// </summary>
    public void UpdateHCPurchase(string purchaseID, int cost)
    {
        InitUserData();
        AWSUser localUser = UpdateAWSUserData(localUserSave);
        localUser.hardCurrencySpend += cost;

        AWSHCPurchases purchase = new AWSHCPurchases(purchaseID, DateTime.UtcNow);
        localUser.hcPurchases.Add(purchase);

        TryToSendData(localUser);
    }

    public void UpdateDailyDeal(string WeaponName)
    {
        InitUserData();
        AWSUser localUser = UpdateAWSUserData(localUserSave);

        AWSDailyDeal dealDaily = new AWSDailyDeal(WeaponName);
        localUser.dailyDeals.Add(dealDaily);

        TryToSendData(localUser);
    }

    /// <summary>
    /// Adds amount to the lifetime spend and recomputes user_tag from the new total. For example,
    /// 4.0 already spent plus 2.5 gives 6.5, which is tagged "Dolphins".
    /// </summary>
    public void UpdateIAPurchase(string purchaseID, float amount)
    {
        InitUserData();
        AWSUser localUser = UpdateAWSUserData(localUserSave);

        localUser.purchases_total_spent += amount;
        localUser.user_tag = CheckUserStatus(localUser.purchases_total_spent);

        TryToSendData(localUser);
    }

    public void SaveUserDataOnline()
    {
        InitUserData();
        AWSUser localUser = UpdateAWSUserData(this.localUserSave);

        TryToSendData(localUser);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Loads the "data6" save once, or starts a blank record, and writes it straight back so the
    /// file exists from the first call onward.
    /// </summary>
    private void InitUserData()
    {
        if (!initialized)
        {
            AWSUser localFile = MobileSaveLoadManager.LoadData<AWSUser>("data6");

            if (localFile != null)
            {
                this.localUserSave = localFile;
            }
            else
            {
                this.localUserSave = new AWSUser();
            }

            SaveUserData(localUserSave);
            initialized = true;
        }
    }

    private void SaveUserData(AWSUser user)
    {
        MobileSaveLoadManager.SaveData<AWSUser>("data6", user);
    }

    /// <summary>
    /// Refreshes the local record from the game first, so the merger compares current local data
    /// with the online record. The merged result is then applied to the game's loaders, uploaded
    /// and saved under "data6".
    /// </summary>
    private void MergeAndSubmit(AWSUser onlineUser)
    {
        // An merge should also happen when player is FB log in from the main menu. So it can be called twice.

        AWSUser localUser = UpdateAWSUserData(this.localUserSave);

        // A null online record skips the merge; the refreshed local data is still uploaded and
        // saved.
        if (onlineUser != null)
        {
            // Create a merge class and perform the merge
            UserDataMerger merger = new UserDataMerger(localUser, onlineUser, gameManager.facebook);

            // Unpack the merge files and store it in a GameData
            localUser = merger.GetMergedUserData();

            // Update local files.
            UpdateLocalFiles(localUser);
        }

        TryToSendData(localUser);
        SaveUserData(localUser);
    }

    /// <summary>
    /// Overwrites the game-derived fields from the current loaders each time; weapons, completed
    /// levels and scores are replaced outright. Missions, beasts, devices and friends are updated
    /// by id, so entries the game no longer reports are kept. Mutates the object it is given and
    /// returns that same object.
    /// </summary>
    private AWSUser UpdateAWSUserData(AWSUser user)
    {
        // Local Files

        GameData gameData = this.gameManager.gameLoader.GameData;
        user.tutorialProgress = new AWSTutorial(gameManager.tutorialLoader.TutorialData);
        user.language = Application.systemLanguage.ToString();
        user.installed_version = Application.version;
        user.facebookLiked = gameData.facebookLiked;
        user.twitterLiked = gameData.twitterFollowed;
        user.soft_currency = gameData.currentIllumi;
        user.hard_currency = gameData.currentHardCurrency;
        user.weaponPoints = gameData.currentWeaponsPoints;
        user.slotUnlocked = gameData.slotIsUnlocked;
        user.ads_watched = gameData.slotAdCounter;
        user.sessions = gameData.sessions;

        user.weapons_unlocked = gameManager.weaponLoader.GetUnLockedWeapons(true);
        user.levels_completed = gameManager.levelLoader.GetCompletedLevels();
        user.level_reached = gameManager.levelLoader.GetLatestCompletedLevel().roundName;
        user.scores = gameManager.levelLoader.GetRoundScores();

        UpdateMissions(user);
        UpdateBeasts(user);

        UpdateDevices(SystemInfo.deviceUniqueIdentifier, user);

        // Stamped only when the record has no install date yet, so it survives later refreshes and
        // any merge that carries it.
        if (user.installDate == null)
        {
            user.installDate = DateTime.UtcNow;
        }

        // Facebook
        if (gameManager.facebook.IsLoggedIn)
        {
            FacebookUser facebookProfile = gameManager.facebook.FacebookUser;

            if (facebookProfile != null)
            {
                user.facebook = new AWSFacebook(facebookProfile);

                user.facebook_id = facebookProfile.Id;
            }

            // Friends are only added, never removed, and the Contains check keeps the ids unique.
            if (gameManager.facebook.FacebookFriends != null && gameManager.facebook.FacebookFriends.Count > 0)
            {
                foreach (FacebookFriendData friend in gameManager.facebook.FacebookFriends)
                {
                    if (!user.facebook_friends.Contains(friend.Id))
                    {
                        user.facebook_friends.Add(friend.Id);
                    }
                }
            }
        }

        user.updated_at = DateTime.UtcNow;

        return user;
    }

    /// <summary>
    /// Pushes the merged values back into each game loader, so the running game reflects them.
    /// </summary>
    private void UpdateLocalFiles(AWSUser user)
    {
        gameManager.gameLoader.SaveMergedUserData(user);
        gameManager.tutorialLoader.UpdateTutorial(user.tutorialProgress);
        gameManager.levelLoader.OverwriteLevelData(user.levels_completed);
        gameManager.weaponLoader.RestoreWeapons(user.weapons_unlocked);
        gameManager.missionsLoader.OverwriteMissionFile(user.missions);
        gameManager.beastsLoader.OverwriteBeastsFile(user.beasts);
    }

    /// <summary>
    /// Every upload in this class passes through here on its way to SendData.
    /// </summary>
    private void TryToSendData(AWSUser user)
    {
        SendData(user);
    }

    private void SendData(AWSUser user)
    {
        //Sync latest save data to cloud
        string jsonToSend = JsonUtility.ToJson(user);
        // Serialized with JsonUtility. The backend's saveUserData acknowledgement is ignored by
        // AmazonManager.
        gameManager.amazonManager.platform.Execute.SaveUserData(jsonToSend);
    }

    private void UpdateMissions(AWSUser user)
    {
        foreach (Mission item in gameManager.missionsLoader.MissionList)
        {
            Mission mission = item;
            // Matches on the mission reference. New missions are appended, and known ones have
            // progress, completed and claimed overwritten from the game.
            int index = user.missions.FindIndex(item2 => item2.referenceID == mission.reference);

            if (index == -1)
            {
                AWSMission missionUser = new AWSMission(mission.reference, mission.progress, mission.completed, mission.claimed);
                user.missions.Add(missionUser);
            }
            else
            {
                user.missions[index].claimed = mission.claimed;
                user.missions[index].completed = mission.completed;
                user.missions[index].progress = mission.progress;
            }
        }
    }

    private void UpdateBeasts(AWSUser user)
    {
        foreach (WeaponPointUserData item in gameManager.beastsLoader.GetBeastsProgress())
        {
            WeaponPointUserData beasts = item;
            // Beasts are matched on the int value of their BeastType. Known entries get their
            // points and unlocked state overwritten.
            int index = user.beasts.FindIndex(item2 => item2.iD == (int)beasts.ID);

            if (index == -1)
            {
                AWSBeasts beastUser = new AWSBeasts(beasts.ID, beasts.Points, beasts.Unlocked);
                user.beasts.Add(beastUser);
            }
            else
            {
                user.beasts[index].points = beasts.Points;
                user.beasts[index].unlocked = beasts.Unlocked;
            }
        }
    }

    private void UpdateDevices(string deviceId, AWSUser user)
    {
        // Adds an entry for this device only when its id is not already listed. An existing entry
        // is left as it is.
        AWSDevices checkDevice = user.devices.Find(item => item.id == deviceId);

        if (user.devices.Count == 0 || checkDevice == null)
        {
            AWSDevices deviceInfo = new AWSDevices();
            user.devices.Add(deviceInfo);
        }
    }

    /// <summary>
    /// Spend bands: above 20 is "Whales", above 5 up to 20 is "Dolphins", above 0 up to 5 is
    /// "Minnows", and 0 or less is "Non purchasers". For example, exactly 5.0 is "Minnows" and
    /// 20.01 is "Whales".
    /// </summary>
    private string CheckUserStatus(float moneySpendAmount)
    {
        if (moneySpendAmount > 20.0f)
        {
            return "Whales";
        }
        else if (moneySpendAmount > 5.0f && moneySpendAmount <= 20.0f)
        {
            return "Dolphins";
        }
        else if (moneySpendAmount > 0.0f && moneySpendAmount <= 5.0f)
        {
            return "Minnows";
        }
        else
            return "Non purchasers";
    }

    #endregion
}
