/*
 * Checks the platform-facing features from the main menu: the daily bonus wheel, Google Play
 * sign-in, audio toggles and settings sliders, push-notification routing, local reminders around
 * an application pause, ad callbacks, and continuing after death. Each test boots with
 * MainMenuScene.Boot, calls UI and manager methods directly and advances time with EngineHost.Run
 * or RunUntil. MainMenuScene.Online and Offline return disposables whose using blocks limit the
 * connectivity they set to the calls inside. The class derives from EventListener so the continue
 * test can pass itself as the owner of its Eve subscription.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PlatformTests : EventListener
{
    /// <summary>
    /// Starts the game from the title panel and allows 3 seconds for whatever the start leads to.
    /// </summary>
    static void TapStart()
    {
        GameHost.Title.panel.StartGame();
        EngineHost.Run(3f);
    }

    [Fact]
    public void TheDailyBonusWheelPaysTheIllumiItShowsThenGoesToTheMainMenu()
    {
        GameManager gameManager = MainMenuScene.Boot();
        // Sets the configured drop-rate percentage to zero before the title starts the game.
        gameManager.amazonManager.configHandler.Configuration.hc_drop_rate_pct = 0;
        DailyBonusWheel wheel = GameHost.Title.panel.dailyBonus;
        Button tap = wheel.GetComponent<Button>();

        GameHost.Title.panel.StartGame();
        EngineHost.Run(1.5f);
        // The wheel's button becomes interactable when it wants a spin, and the music button stays
        // hidden meanwhile.
        Assert.True(EngineHost.RunUntil(() => tap.interactable, 10f), "the wheel never asked for a spin");
        Assert.False(GameHost.Title.panel.musicButton.gameObject.activeSelf);
        wheel.Click();
        // Interactable again means the spin has stopped; by then the day's bonus must be marked as
        // taken.
        Assert.True(EngineHost.RunUntil(() => tap.interactable, 15f), "the wheel never stopped on a reward");
        Assert.False(gameManager.gameLoader.GetDailyBonusAvailable());
        wheel.Click();
        Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "Main Menu", 20f), "the main menu never came");

        // Counts the winnings as currency above 1000 and accepts only the wheel's four prizes; for
        // example, 1300 gives 300 and passes.
        int won = gameManager.gameLoader.GameData.currentIllumi - 1000;
        Assert.True(Array.IndexOf(new[] { 100, 200, 300, 500 }, won) >= 0, "won " + won + " illumi");
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void GooglePlaySignInNeverAuthenticatesSoOnlyTheSignInButtonsShow()
    {
        MainMenuScene.Boot();
        MenuFixtures.RegisterPopup("Internet Error Popup", typeof(PopUp));
        UITitleScreenPanel title = GameHost.Title.panel;

        // Offline, the sign-in call only opens the Internet Error popup.
        using (MainMenuScene.Offline())
        {
            title.GooglePlayServices();
        }
        Assert.Equal("Internet Error Popup", MenuFixtures.OpenPopupName());
        // Online, the call still ends unsigned, so only the plain Google button stays visible.
        using (MainMenuScene.Online())
        {
            title.GooglePlayServices();
        }
        EngineHost.Run(1f);

        Assert.False(PlatformsSystem.isSignedIn);
        Assert.True(title.googleButton.gameObject.activeSelf);
        Assert.False(title.googleLeaderboardButton.activeSelf);
        Assert.False(title.googleAchievementsButton.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void MusicAndSoundButtonsMuteAndSwapTheirSpritesAndTheSlidersSaveTheVolumes()
    {
        GameManager gameManager = MainMenuScene.Boot();
        UITitleScreenPanel title = GameHost.Title.panel;

        // One toggle mutes the music and shows the button's disabled sprite.
        title.ToggleMusic();
        Assert.True(gameManager.soundManager.musicSource.mute);
        Assert.Same(title.musicButton.spriteState.disabledSprite, title.musicButton.image.sprite);
        // Two toggles leave the SFX unmuted, with the pressed sprite shown rather than the
        // disabled one.
        title.ToggleSFX();
        title.ToggleSFX();
        Assert.False(gameManager.soundManager.fxSource.mute);
        Assert.Same(title.sfxButton.spriteState.pressedSprite, title.sfxButton.image.sprite);
        Assert.NotSame(title.sfxButton.spriteState.disabledSprite, title.sfxButton.image.sprite);

        GameObject panel = new GameObject("Settings");
        // The panel is inactive before Settings is added, so the component's Awake and OnEnable
        // wait until the sliders and listeners are in place.
        panel.SetActive(false);
        Settings settings = panel.AddComponent<Settings>();
        settings.musicSlider = MainMenuScene.Child<Slider>(panel.transform, "Music", typeof(Slider));
        settings.sfxSlider = MainMenuScene.Child<Slider>(panel.transform, "SFX", typeof(Slider));
        // The prefab's SFX slider already stands where the saved volume is, so opening moves nothing
        settings.sfxSlider.value = 1f;
        settings.musicSlider.onValueChanged.AddListener(settings.MusicSlider);
        settings.sfxSlider.onValueChanged.AddListener(settings.SFXSlider);
        // Opening the panel moves the music slider to the saved 0.2.
        panel.SetActive(true);
        Assert.Equal(0.2f, settings.musicSlider.value);
        settings.musicSlider.value = 0.5f;
        // Closing the panel applies the 0.5 to the music source and saves it into both the loader
        // and the "data1" save, while SFX stays at 1.
        panel.SetActive(false);

        Assert.Equal(0.5f, gameManager.soundManager.musicSource.volume);
        Assert.Equal(0.5f, gameManager.gameLoader.GetMusicSourceVolume());
        Assert.Equal(1f, gameManager.gameLoader.GetSFXSourceVolume());
        Assert.Equal(0.5f, MobileSaveLoadManager.LoadData<GameData>("data1").musicVolume);
    }

    [Fact]
    public void APushNotificationSendsTheTitleStartStraightToItsTabAndPanel()
    {
        GameManager gameManager = MainMenuScene.Boot();
        // Marks today's daily bonus as collected before the title start.
        gameManager.gameLoader.SaveDailyBonusCollection();

        // A notification naming the WEAPONS tab and the SUPPORT panel; the start must open exactly
        // those.
        StandInPushNotifications.OpenForTest("New weapons!", new Dictionary<string, object> { { "tab", "WEAPONS" }, { "panel", "SUPPORT" } });
        TapStart();

        MainMenuManager mainMenu = MonoSingleton<MainMenuManager>.Instance;
        Assert.Equal("Main Menu", EngineHost.ActiveScene);
        Assert.True(mainMenu.PanelNagivation.RetrievePanelWithID(MainMenuPanelID.SUPPORT).gameObject.activeSelf);
        // Tabs are found with inactive ones included and indexed by their TabID value.
        Assert.False(mainMenu.TabNavigation.GetComponentsInChildren<Tab>(true)[(int)MainMenuTabNavigation.TabID.FIGHT].gameObject.activeSelf);
        Assert.True(mainMenu.TabNavigation.GetComponentsInChildren<Tab>(true)[(int)MainMenuTabNavigation.TabID.WEAPONS].gameObject.activeSelf);
        // Once the start has used the notification, Navigate reports false.
        Assert.False(NotificationNavigationStarter.Navigate());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void GoingToTheBackgroundSchedulesTheRemindersAndComingBackCancelsThem()
    {
        GameManager gameManager = MainMenuScene.Boot();
        AmazonConfig config = gameManager.amazonManager.configHandler.Configuration;
        // Only the second custom reminder is switched on, with a message, before the notifications
        // component is created and given a tenth of a second to start.
        config.notification2_enabled = true;
        config.notification2_message = "Come back!";
        new GameObject("Local Notifications", typeof(EnergySystemLocalNotifcations));
        EngineHost.Run(0.1f);

        EngineHost.SendApplicationPause(true);
        Dictionary<Helpers.NotificationsID, long> scheduled = new Dictionary<Helpers.NotificationsID, long>();
        foreach (Helpers.NotificationData notification in Helpers.LocalNotification.Scheduled)
        {
            scheduled.Add(notification.id, notification.delay);
        }
        // A Dictionary enumerates in insertion order when nothing is removed, so this also checks
        // that CUSTOM2 is scheduled before DAILY_BONUS.
        Assert.Equal(new[] { Helpers.NotificationsID.CUSTOM2, Helpers.NotificationsID.DAILY_BONUS }, new List<Helpers.NotificationsID>(scheduled.Keys).ToArray());
        // Three days in seconds, 259200.
        Assert.Equal(3 * 24 * 3600L, scheduled[Helpers.NotificationsID.CUSTOM2]);
        // The daily bonus reminder must fall between 19 and 43 hours, in seconds.
        Assert.InRange(scheduled[Helpers.NotificationsID.DAILY_BONUS], 19 * 3600L, 43 * 3600L);

        EngineHost.SendApplicationPause(false);
        // Resuming the app cancels every scheduled reminder.
        Assert.Empty(Helpers.LocalNotification.Scheduled);
    }

    [Fact]
    public void AdsAnswerAfterShowADReturnsAndAFailedAdStillLeadsOn()
    {
        GameManager gameManager = MainMenuScene.Boot();
        List<string> heard = new List<string>();

        // The failure callback is attached before ShowAD; nothing is heard until the engine runs,
        // so callbacks come after ShowAD returns.
        gameManager.adsManager.Failure(() => heard.Add("give up failed")).ShowAD(AdsConfig.zones.GAMEOVER_HOME).DoAfter(() => heard.Add("give up closed"));
        Assert.Empty(heard);
        EngineHost.Run(0.2f);
        gameManager.adsManager.ShowAD(AdsConfig.zones.WEAPON_SELECT_FIGHT).DoAfter(() => heard.Add("fight"));
        EngineHost.Run(0.2f);
        gameManager.adsManager.ShowAD(AdsConfig.zones.FREE_CURRENCY_REWAREDED).Success(() => heard.Add("rewarded"));
        EngineHost.Run(0.2f);

        // The failed give-up ad calls its failure handler but not its DoAfter; the fight ad calls
        // DoAfter; the rewarded ad never calls Success.
        Assert.Equal(new[] { "give up failed", "fight" }, heard.ToArray());
        Assert.False(gameManager.adsManager.IsZoneAvailable(AdsConfig.zones.CONTINUE_REWARDED));
    }

    [Fact]
    public void ContinuingAfterDeathWithoutAnAdShowsTheGameOverPanel()
    {
        GameManager gameManager = MainMenuScene.Boot();
        bool resurrected = false;
        // Any round-state event reporting a resurrection sets the flag, and it is never reset.
        Eve.Listen<E_RoundState>(e => resurrected |= ((E_RoundState)e).State == RoundState.PLAYER_RESSURECTED, this);
        // Registers a minimal Game Over Panel prefab at the resource path, so the panel manager
        // has something to load.
        EngineHost.RegisterResource("Prefabs/UI/Panels/Game Over Panel", EngineHost.CreatePrefab("Game Over Panel", typeof(RectTransform), typeof(GameplayPanel)));
        MenuFixtures.RegisterPopup("Internet Error Popup", typeof(PopUp));
        MenuFixtures.RegisterPopup("Retry Popup", typeof(RetryPopup), typeof(PopUpAnimation));

        gameManager.views.popUpManager.LoadPopUp("Retry Popup");
        EngineHost.Run(1f);
        using (MainMenuScene.Online())
        {
            // Watching the video online gets no ad, so the flow must go to the Game Over panel
            // without resurrecting.
            Object.FindObjectOfType<RetryPopup>().WatchVideo();
        }
        EngineHost.Run(0.5f);

        Assert.Equal("Game Over Panel", gameManager.views.panelManager.CurrentPanel);
        Assert.False(resurrected);
        Assert.Empty(EngineHost.Exceptions);
    }
}
