/*
 * Static front for Google Play Games sign-in, leaderboards and achievements, backed by a
 * persistent singleton. Login activates Play Games, logs the attempt for the calling location and
 * starts DoLogin, which authenticates only after an internet check. ProcessAuthentication logs
 * success or failure, notifies OnActivationComplete and sets isSignedIn. Show, ShowAchievements
 * and Award also wait for an internet check, while PostScore reports directly. Start finds the
 * leaderboard and achievement components in the scene, and the static wrappers reach them through
 * Instance.
 */
using LitJson;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PlatformsSystem : PrefabMonoSingleton<PlatformsSystem>
{
    private PlatformLeaderboards platformLeaderboards;
    private PlatformAchievements platformAchievements;

    public static bool isSignedIn;

    public delegate void onActivationComplete(bool active);
    public static onActivationComplete OnActivationComplete;

    /// <summary>
    /// Used as the category of every login and achievement analytics event. Login sets it, and a
    /// failed automatic login changes it to TITLE_SCREEN.
    /// </summary>
    private static AdCategories.IS loginLocation = AdCategories.IS.NONE;

    private void Start()
    {
        platformLeaderboards = FindObjectOfType<PlatformLeaderboards>();

        platformAchievements = FindObjectOfType<PlatformAchievements>();
    }

    public static void Login(AdCategories.IS _loginLocation)
    {
        Init();
        loginLocation = _loginLocation;
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();

        EventBuilder.Build(loginLocation, AdActions.IS.GOOGLE_PLAY_LOGIN, AdLabels.IS.LOGIN);

        // A NONE location marks an automatic login, which shows no popup when offline. Any other
        // location is user-initiated and opens the internet error popup on failure.
        if (_loginLocation == AdCategories.IS.NONE)
        {
            PlatformsSystem.Instance.DoLogin(true);
        }
        else
        {
            PlatformsSystem.Instance.DoLogin(false);
        }        
    }

    public static void Init()
    {
        DontDestroyOnLoad(Instance.gameObject);//kept this call here in order to keep initialization consistency        
    }

    public static void Logout()
    {
        Instance.DoLogout();
    }

    public void DoLogout()
    {
        InternetCheck.CheckForInternet(delegate
        {
            // Activate in Login installs PlayGamesPlatform as Social.Active, so this cast depends
            // on Login having run.
            GooglePlayGames.PlayGamesPlatform platform = (GooglePlayGames.PlayGamesPlatform)Social.Active;
            platform.SignOut();
            isSignedIn = false;

        }, InternetFailed);
    }

    public void DoLogin(bool isAutomaticLogin = false)
    {
        InternetCheck.CheckForInternet(delegate
        {
            Social.Active.Authenticate(Social.localUser, ProcessAuthentication);
        }, delegate
        {
            if (isAutomaticLogin)
            {
                loginLocation = AdCategories.IS.TITLE_SCREEN;
            }
            else
            {
                InternetFailed();
            }
        });
    }

    private void ProcessAuthentication(bool success)
    {
        if (success)
        {
            EventBuilder.Build(loginLocation, AdActions.IS.SUCCESS, AdLabels.IS.LOGIN);
        }
        else
        {
            EventBuilder.Build(loginLocation, AdActions.IS.FAIL, AdLabels.IS.LOGIN);
        }

        // Subscribers are notified before isSignedIn changes, so a handler that reads isSignedIn
        // still sees the previous value.
        if (OnActivationComplete != null)
        {
            OnActivationComplete(success);
        }
        isSignedIn = success;
    }

    public static void Show(PlatformLeaderboardsId id)
    {
        InternetCheck.CheckForInternet(delegate
        {
            Instance.platformLeaderboards.Show(id);
        }, InternetFailed);
    }

    public static void ShowAchievements()
    {

        InternetCheck.CheckForInternet(
            delegate
            {
                Instance.platformAchievements.Show();
                EventBuilder.Build(loginLocation, AdActions.IS.GOOGLE_PLAY_ACHIEVEMENTS);
            },
             InternetFailed);

    }

    /// <summary>
    /// Unlike the other wrappers, no internet check runs before reporting.
    /// </summary>
    public static void PostScore(int score, PlatformLeaderboardsId id)
    {
        Instance.platformLeaderboards.PostScore(score, id);
    }

    public static void Award(PlatformAchievementId id)
    {
        // No failure callback is given, so unlike Show and ShowAchievements no error popup is
        // requested when offline.
        InternetCheck.CheckForInternet(
            delegate
            {
                // Instance is checked again inside the callback, because the callback runs only
                // after the internet check.
                if (PlatformsSystem.Instance != null)
                {
                    PlatformsSystem.Instance.platformAchievements.Award(id);
                }
            }, null);
    }

    static void InternetFailed()
    {
        PopUpManager.Instance.LoadPopUp("Internet Error Popup");
    }
}
