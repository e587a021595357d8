/*
 * Keeps the device's OneSignal tags in step with the player's state and turns a notification's
 * extra data into main menu navigation. RegisterTag sends a tag only when its value differs from
 * the last one known. GetTagsInfo fills that cache from the server without overwriting values set
 * locally. The init and end-of-game methods push the currentIllumi and currentHardCurrency counts,
 * plus tutorial completion at init. OpenViewFromNotification checks the tab and panel names
 * against their enums and hands the opening to NotificationNavigationStarter.
 */
using System;
using System.Collections.Generic;

public static class OneSignalHandler
{
    public enum handledTags
    {
        DEAL_PURCHASERS,
        SC_COUNT,
        ROUND,
        GEM_PURCHASERS,
        HC_COUNT,
        TUTORIAL_COMPLETE,
        WEAPON_PURCHASERS
    }

    // Keys of a notification's additional data that name the main menu view to open.
    private const string TAB_KEY = "tab";
    private const string PANEL_KEY = "panel";
    private const string FLAG_VALUE = "true";

    public static string pushToken;

    // The tags the device has on OneSignal, as far as we know.
    private static Dictionary<string, object> tags = new Dictionary<string, object>();

    public static void RegisterTag(handledTags tag, string value)
    {
        // Keys are enum names in lowercase, e.g. SC_COUNT becomes sc_count.
        string key = tag.ToString().ToLower();
        // A null value marks a flag tag and is sent as "true".
        string tagValue = value ?? FLAG_VALUE;
        object current;
        // A repeat of the cached value is not sent, e.g. registering hc_count "5" twice sends it
        // once.
        if (tags.TryGetValue(key, out current) && tagValue.Equals(current))
        {
            return;
        }
        tags[key] = tagValue;
        OneSignal.SendTag(key, tagValue);
    }

    public static void RegisterInitGameTags()
    {
        GameManager gameManager = PrefabMonoSingleton<GameManager>.Instance;
        RegisterCurrencyTags(gameManager);
        // Flagged only once the second-round tutorial has been shown.
        if (gameManager.tutorialLoader.TutorialData.hasShowedutorialRoundTwo)
        {
            RegisterTag(handledTags.TUTORIAL_COMPLETE, null);
        }
    }

    public static void RegistarEndGameTags()
    {
        GameManager gameManager = PrefabMonoSingleton<GameManager>.Instance;
        // Without a gameLoader the currency counts can't be read, so nothing is sent.
        if (gameManager.gameLoader != null)
        {
            RegisterCurrencyTags(gameManager);
        }
    }

    public static void GetTagsInfo()
    {
        OneSignal.GetTags(delegate (Dictionary<string, object> received)
        {
            // Tags sent since the request are newer than the answer.
            foreach (KeyValuePair<string, object> tag in received)
            {
                if (!tags.ContainsKey(tag.Key))
                {
                    tags[tag.Key] = tag.Value;
                }
            }
        });
    }

    public static void PushTokenSuccess(string userId, string pushToken)
    {
        OneSignalHandler.pushToken = pushToken;
    }

    public static void OpenViewFromNotification(Dictionary<string, object> additionalData)
    {
        if (additionalData == null)
        {
            return;
        }

        object tab;
        object panel;
        additionalData.TryGetValue(TAB_KEY, out tab);
        additionalData.TryGetValue(PANEL_KEY, out panel);
        string tabName = tab as string;
        string panelName = panel as string;
        // Enum.IsDefined with a string needs an exact, case-sensitive member name, so the
        // Enum.Parse calls below get only names it accepted.
        bool hasTab = tabName != null && Enum.IsDefined(typeof(MainMenuTabNavigation.TabID), tabName);
        bool hasPanel = panelName != null && Enum.IsDefined(typeof(MainMenuPanelID), panelName);
        // Data naming neither a known tab nor a known panel opens nothing.
        if (!hasTab && !hasPanel)
        {
            return;
        }

        // The delegate is handed over, not run here; hasTab, hasPanel and the names are captured
        // for when it runs.
        NotificationNavigationStarter.Setup(delegate
        {
            MainMenuManager mainMenuManager = MonoSingleton<MainMenuManager>.Instance;
            if (hasTab)
            {
                // When both are given, the tab opens before the panel.
                mainMenuManager.TabNavigation.OpenTab((MainMenuTabNavigation.TabID)Enum.Parse(typeof(MainMenuTabNavigation.TabID), tabName));
            }
            if (hasPanel)
            {
                mainMenuManager.PanelNagivation.OpenPanelWithID((MainMenuPanelID)Enum.Parse(typeof(MainMenuPanelID), panelName));
            }
        });
    }

    private static void RegisterCurrencyTags(GameManager gameManager)
    {
        RegisterTag(handledTags.SC_COUNT, gameManager.gameLoader.GameData.currentIllumi.ToString());
        RegisterTag(handledTags.HC_COUNT, gameManager.gameLoader.GameData.currentHardCurrency.ToString());
    }
}
