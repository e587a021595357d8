/*
 * Boots the game's backend layer and routes its results. Init creates a Platform for the config
 * address. Once the platform reports ready, this component subscribes to its request and sync
 * events, builds the user-data and leaderboard handlers, starts either a Facebook-backed Cognito
 * login or a Save(null) call, and requests the app config and global leaderboards. Responses come
 * back through OnResponseSuccess, which dispatches on the sender string; only the config response
 * fires OnBootComplete, so boot finishes when config arrives. Every sync success leads to a
 * user-data fetch, and the isInit flag tells UserDataHandler whether to merge silently or ask the
 * player first. The remaining types are serializable shapes of the stored user record and its
 * nested entries.
 */
using Amazon;
using Amazon.CognitoSync;
using Amazon.CognitoSync.SyncManager;
using Normeno.SDK.Argo;
using Normeno.SDK.Argo.Auth;
using Normeno.SDK.Argo.Execute;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AmazonManager : MonoBehaviour, IBoot
{
    #region Fields

    public delegate void InitDelegate();
    public delegate void RecieptValidationDelegate(string validation);
    public delegate void ConfigDelegate();

    /// <summary>
    /// Static, so listeners can subscribe before any instance exists. OnInitComplete fires at the
    /// end of Platform_OnPlatformReady, after the config and leaderboard requests have been sent
    /// but before their responses arrive.
    /// </summary>
    public static event InitDelegate OnInitComplete;
    /// <summary>
    /// OnConfigRecieved fires after the config JSON has been parsed and saved and after
    /// BootComplete. OnConfigFailed is raised only from the failure path for the getConfig sender.
    /// </summary>
    public static event ConfigDelegate OnConfigRecieved;
    public static event ConfigDelegate OnConfigFailed;

    /// <summary>
    /// Passed to the Platform constructor in Init.
    /// </summary>
    public static string platFormURL = "https://config.example/config.json";

    /// <summary>
    /// Created with the component, so Configuration can be read (from the saved or default config)
    /// even before the config response arrives.
    /// </summary>
    public ConfigHandler configHandler = new ConfigHandler();
    /// <summary>
    /// These three stay null until Platform_OnPlatformReady builds them, so the response handlers
    /// that use them depend on the platform having become ready first.
    /// </summary>
    public UserDataHandler userHandler;
    public RoundsFacebookLeaderboard roundsFacebookLeaderboards;
    public RoundsGlobalLeaderboard roundsGlobalLeaderboards;

    public Platform platform;
    private GameManager gameManager;

    /// <summary>
    /// True until SyncFacebookCognito is called with doLogout. After that, user-data responses are
    /// handled as a later login rather than as startup. Nothing in this class sets it back to true.
    /// </summary>
    private bool isInit = true;    

    #endregion

    #region Properties

    public float InitTimoutTime { get { return 60.0f; } }

    /// <summary>
    /// Assigned by the boot sequence and invoked through BootComplete once the config response has
    /// been handled.
    /// </summary>
    public Action OnBootComplete
    {
        get;
        set;
    }

    #endregion

    #region IBoot

    /// <summary>
    /// Keeps the GameManager for the handlers created later and attaches the AWS Unity initializer
    /// to this GameObject. It subscribes to OnPlatformReady before calling platform.Init, so the
    /// ready event is caught even if Init raises it right away.
    /// </summary>
    public void Init(GameManager gameManager)
    {
        this.gameManager = gameManager;
        UnityInitializer.AttachToGameObject(gameObject);
        platform = new Platform(platFormURL);
        platform.OnPlatformReady += Platform_OnPlatformReady;
        platform.Init(this);
    }

    /// <summary>
    /// Null-checked because a callback may not have been assigned. It runs on each config success
    /// response, so a second config response would invoke it again.
    /// </summary>
    public void BootComplete()
    {
        if (OnBootComplete != null)
        {
            OnBootComplete();
        }
    }

    public void HandleLateInitilising()
    {
    }

    /// <summary>
    /// The Execute and Auth events are wired before any request below is sent, so every response
    /// reaches OnResponseSuccess, OnResponseFailure or the sync handlers.
    /// </summary>
    private void Platform_OnPlatformReady()
    {
        platform.Execute.OnResponseSuccess += OnResponseSuccess;
        platform.Execute.OnResponseFailure += OnResponseFailure;
        platform.Auth.OnSyncSuccess += OnSyncSuccess;
        platform.Auth.OnSyncFailure += OnSyncFailure;
        platform.Auth.OnSyncConflict += OnSyncConflict;
        userHandler = new UserDataHandler(gameManager);
        roundsFacebookLeaderboards = new RoundsFacebookLeaderboard(gameManager);
        roundsGlobalLeaderboards = new RoundsGlobalLeaderboard(gameManager);
        // If a Facebook session already exists at startup, this goes straight to Cognito login
        // with doLogout false, which keeps isInit true. Otherwise Auth.Save is called with null
        // instead.
        if (gameManager.facebook.IsLoggedIn)
        {
            SyncFacebookCognito(false);
        }
        else
        {
            platform.Auth.Save(null);
        }

        // Config and global leaderboards are requested whatever the login state. The Facebook
        // leaderboards are requested later by UserDataHandler.
        platform.Execute.GetAppConfig();
        roundsGlobalLeaderboards.GetLeaderboards();

        if (OnInitComplete != null)
        {
            OnInitComplete();
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Only sends the request. The result comes back as a validateReceipt response and is forwarded
    /// to the purchase controller.
    /// </summary>
    public void ValidateReceipt(string recieptToken)
    {
        platform.Execute.ValidateReceipt(recieptToken);
    }

    /// <summary>
    /// With doLogout, the current Cognito session is logged out and isInit is cleared first. The
    /// user data fetched after the new sync is then treated as a later login, which shows the
    /// overwrite pop-up, instead of a silent startup merge.
    /// </summary>
    public void SyncFacebookCognito(bool doLogout)
    {
        if (doLogout)
        {
            isInit = false;
            platform.Auth.Logout(false);
        }
        platform.Auth.LoginWithFacebook(gameManager.facebook.MyAccessToken);
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// If the player is not on Facebook yet, this subscribes to the Facebook login event so that a
    /// later login re-syncs through Cognito. The user data it requests returns through the
    /// getUserData response.
    /// </summary>
    protected void OnSyncSuccess(object sender, SyncManager.SyncSuccessEventArgs e)
    {
        if (!gameManager.facebook.IsLoggedIn)
        {
            FacebookManager.OnLoginSuccess += FacebookManager_Event_LoginSuccessful;
        }
        platform.Execute.GetUserData();
    }

    protected void OnSyncFailure(object sender, SyncManager.SyncFailureEventArgs e)
    {

    }

    protected void OnSyncConflict(List<SyncManager.SyncConflict> conflicts)
    {
    }

    //ON RESPONSES

    protected void OnResponseSuccess(string sender, string response)
    {
        // Keys are the full backend function names. A sender not listed falls to default and is
        // ignored, as is saveUserData.
        switch (sender)
        {
            case "obrotra-backend-getUserData":
                // isInit decides between a silent merge and the overwrite pop-up.
                userHandler.DoesUserHasEntry(response, isInit);
                break;
            case "obrotra-backend-getConfig":
                // The config is parsed and persisted before BootComplete, so boot listeners read
                // the new values.
                configHandler.UpdateFromJson(response);
                BootComplete();
                if (OnConfigRecieved != null)
                {
                    OnConfigRecieved();
                }
                break;
            case "obrotra-backend-getLeaderboard":
                // Empty responses are skipped because LeaderboardsRecieved parses its input
                // without checking it.
                if (!String.IsNullOrEmpty(response))
                {
                    roundsFacebookLeaderboards.LeaderboardsRecieved(response);
                }
                break;
            case "obrotra-backend-validateReceipt":
                // The raw response string goes to the purchase controller unparsed.
                gameManager.purchaseController.ValidatedRecieptRecieved(response);
                break;
            case "obrotra-backend-saveUserData":
                break;
            case "obrotra-backend-getGlobalLeaderboard":
                if (!String.IsNullOrEmpty(response))
                {
                    roundsGlobalLeaderboards.LeaderboardsRecieved(response);
                }
                break;
            default:
                break;
        }
    }

    protected void OnResponseFailure(string sender, Exception exception)
    {
        // Failure senders are matched on short names. Only getConfig has an effect, raising
        // OnConfigFailed.
        switch (sender)
        {
            case "getUserData":
                break;
            case "getConfig":
                if (OnConfigFailed != null)
                {
                    OnConfigFailed();
                }
                break;
            case "getLeaderboard":
                break;
            case "validateReceipt":
                break;
            case "saveUserData":
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Re-syncs with doLogout true so the Cognito session moves to the Facebook login, then
    /// unsubscribes so one subscription produces one re-sync.
    /// </summary>
    private void FacebookManager_Event_LoginSuccessful()
    {
        SyncFacebookCognito(true);
        FacebookManager.OnLoginSuccess -= FacebookManager_Event_LoginSuccessful;
    }

    #endregion
}

/// <summary>
/// AmazonUser and AmazonItem mirror the getUserData response wrapper. result.Items holds zero or
/// more records, and UserDataHandler uses only the first.
/// </summary>
[Serializable]
public class AmazonUser
{
    public AmazonItem result;
}

[Serializable]
public class AmazonItem
{
    public AWSUser[] Items;
}

[Serializable]
[System.Xml.Serialization.XmlRoot("User AWS")]
public class AWSUser
{
    /// <summary>
    /// Set together with facebook.facebook_id from the same profile in UserDataHandler.
    /// </summary>
    public string facebook_id;
    public bool facebookLiked;
    public bool twitterLiked;
    public bool slotUnlocked;
    public bool storyCompleted;
    public int hard_currency;
    public int soft_currency;
    public int ads_watched;
    public int scores_total;
    public int weaponPoints;
    public int hardCurrencySpend;
    public int sessions;
    public float purchases_total_spent;
    public string installed_version;
    public string language;
    public string country;
    public string level_reached;
    public string user_tag;
    public AWSFacebook facebook;
    public AWSTutorial tutorialProgress;
    public List<AWSDailyDeal> dailyDeals;
    /// <summary>
    /// UserDataHandler stamps installDate only while it is null, and sets updated_at on every
    /// refresh.
    /// </summary>
    public DateTime? installDate;
    public DateTime? updated_at;

    public List<string> weapons_unlocked;
    public List<string> levels_completed;
    public List<string> facebook_friends;
    public List<AWSMission> missions;
    public List<AWSBeasts> beasts;
    public List<AWSScore> scores;
    public List<AWSDevices> devices;
    public List<AWSHCPurchases> hcPurchases;
    public List<AWSAdsWatched> adsWatched;

    public AWSUser()
    {
        tutorialProgress = new AWSTutorial();
        facebook = new AWSFacebook();
        devices = new List<AWSDevices>();
        scores = new List<AWSScore>();
        weapons_unlocked = new List<string>();
        levels_completed = new List<string>();
        missions = new List<AWSMission>();
        beasts = new List<AWSBeasts>();
        hcPurchases = new List<AWSHCPurchases>();
        facebook_friends = new List<string>();
        dailyDeals = new List<AWSDailyDeal>();
        adsWatched = new List<AWSAdsWatched>();
    }
}

[Serializable]
public class AWSDevices
{
    public string id, model, os, advertising_id, pushToken;

    /// <summary>
    /// Snapshots the device running the code at construction time. UserDataHandler adds one only
    /// when this device's id is not yet listed.
    /// </summary>
    public AWSDevices()
    {
        id = SystemInfo.deviceUniqueIdentifier;
        model = SystemInfo.deviceModel;
        os = SystemInfo.operatingSystem;
        advertising_id = AdvertismentIDWrapper.AdvertismentID();
        pushToken = OneSignalHandler.pushToken;
    }
}

[Serializable]
public class AWSFacebook
{
    public string facebook_id;
    public string first_name;
    public string last_name;
    public string email;
    public string gender;
    public DateTime? facebookBirthday;

    public AWSFacebook()
    {
    }

    /// <summary>
    /// Copies the profile fields. last_name takes the profile's Name, and facebookBirthday stays
    /// unset.
    /// </summary>
    public AWSFacebook(FacebookUser facebookUser)
    {
        this.facebook_id = facebookUser.Id;
        this.first_name = facebookUser.FirstName;
        this.last_name = facebookUser.Name;
        this.email = facebookUser.Email;
        this.gender = facebookUser.Gender;
    }
}

[Serializable]
public class AWSDailyDeal
{
    public string weaponID;
    public DateTime? timeStamp;

    public AWSDailyDeal() { }

    /// <summary>
    /// Timestamps the deal with the current UTC time.
    /// </summary>
    public AWSDailyDeal(string weaponID)
    {
        this.weaponID = weaponID;
        timeStamp = DateTime.UtcNow;
    }
}

[Serializable]
public class AWSAdsWatched
{
    public string videoId;
    public int counter;
    public DateTime? lastTimeStamp;
    public DateTime? beforeLastTimeStamp;

    public AWSAdsWatched()
    {
    }

    /// <summary>
    /// Record for a first view: counter goes from 0 to 1, and both timestamps equal now. Later
    /// views are bumped in UserDataHandler.UpdateADRewardedVideos, which shifts lastTimeStamp into
    /// beforeLastTimeStamp.
    /// </summary>
    public AWSAdsWatched(string videoID)
    {
        this.videoId = videoID;
        this.counter += 1;
        lastTimeStamp = DateTime.UtcNow;
        beforeLastTimeStamp = DateTime.UtcNow;
    }
}

[Serializable]
public class AWSTutorial
{
    public bool enemiesHasFirstTimeCharged = false;
    public bool hasShowedPart1Tutorial = false;
    public bool hasShowedLabTutorial = false;
    public bool hasShowedMainMenuTutorialPart1 = false;
    public bool hasGivenFreeWeaponBox = false;
    public bool hasShowedMainMenuTutorialPart2 = false;
    public bool hasShowedutorialRoundTwo = false;

    public AWSTutorial() { }

    /// <summary>
    /// Copies each flag from the game's TutorialData, so the record reflects the current tutorial
    /// progress.
    /// </summary>
    public AWSTutorial(TutorialData tutorialData)
    {
        this.enemiesHasFirstTimeCharged = tutorialData.enemiesHasFirstTimeCharged;
        this.hasShowedPart1Tutorial = tutorialData.hasShowedPart1Tutorial;
        this.hasShowedLabTutorial = tutorialData.hasShowedLabTutorial;
        this.hasShowedMainMenuTutorialPart1 = tutorialData.hasShowedMainMenuTutorialPart1;
        this.hasGivenFreeWeaponBox = tutorialData.hasGivenFreeWeaponBox;
        this.hasShowedMainMenuTutorialPart2 = tutorialData.hasShowedMainMenuTutorialPart2;
        this.hasShowedutorialRoundTwo = tutorialData.hasShowedutorialRoundTwo;
    }
}

[Serializable]
public class AWSHCPurchases
{
    public string purchaseID;
    public DateTime? dateOfPurchase;

    public AWSHCPurchases() { }

    /// <summary>
    /// Used by UserDataHandler.UpdateHCPurchase with the current UTC time.
    /// </summary>
    public AWSHCPurchases(string ID, DateTime dateOfPurchases)
    {
        this.purchaseID = ID;
        this.dateOfPurchase = dateOfPurchases;
    }
}

[Serializable]
public class AWSScore
{
    public string level;
    public int score;

    public AWSScore() { }

    public AWSScore(string Level, int Score)
    {
        level = Level;
        score = Score;
    }
}

[Serializable]
public class AWSMission
{
    public string referenceID;
    public int progress;
    public bool completed;
    public bool claimed;

    public AWSMission() { }

    /// <summary>
    /// Built from a game Mission when UserDataHandler finds no entry with the same reference.
    /// </summary>
    public AWSMission(string ID, int Progress, bool Completed, bool Claimed)
    {
        referenceID = ID;
        progress = Progress;
        completed = Completed;
        claimed = Claimed;
    }
}

[Serializable]
public class AWSBeasts
{
    public int points;
    public bool unlocked;
    public int iD;

    public AWSBeasts() { }

    /// <summary>
    /// Stores the BeastType as its int value, which UserDataHandler compares against when matching
    /// existing entries.
    /// </summary>
    public AWSBeasts(BeastType id, int points, bool unlocked)
    {
        this.iD = (int)id;
        this.points = points;
        this.unlocked = unlocked;
    }
}
