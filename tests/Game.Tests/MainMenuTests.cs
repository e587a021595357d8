/*
 * Drives the main menu through its tabs, panels and popups and checks what each tap leaves behind.
 * Most tests call OpenMainMenu, which boots the game, lets a callback change the loaded data or
 * set MainMenuScene.Building, and then enters the menu. Panel, TabOf and TabButtonOf look up the
 * built menu's parts by ID. The tutorial tests instead start through the title screen via
 * StartWithTutorial. After a step that slides or animates, a test runs EngineHost for a set time
 * before checking, and each test ends by asserting that no exception was logged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MainMenuTests
{
    // Boots with every tutorial played and taps Start into the main menu, with what beforeStart sets.
    static MainMenuManager OpenMainMenu(Action<GameManager> beforeStart = null)
    {
        GameManager gameManager = MainMenuScene.Boot();
        // beforeStart runs after the boot but before Enter, so data it changes is already in place
        // when the menu builds.
        if (beforeStart != null)
        {
            beforeStart(gameManager);
        }
        // MainMenuScene.Building is read here, after beforeStart, so a callback that assigns it
        // decides how this menu is built.
        return MainMenuScene.Enter(MainMenuScene.Building);
    }

    static T Panel<T>(MainMenuManager mainMenu, MainMenuPanelID id) where T : MainMenuPanel
    {
        // The cast throws if the panel stored under this ID is of another type.
        return (T)mainMenu.PanelNagivation.RetrievePanelWithID(id);
    }

    static Tab TabOf(MainMenuManager mainMenu, MainMenuTabNavigation.TabID id)
    {
        // Passing true includes inactive children, since closed tabs are deactivated; Array.Find
        // returns null when no tab has the ID.
        return Array.Find(mainMenu.TabNavigation.GetComponentsInChildren<Tab>(true), tab => tab.ID == id);
    }

    static TabButton TabButtonOf(MainMenuManager mainMenu, MainMenuTabNavigation.TabID id)
    {
        return Array.Find(mainMenu.TabNavigation.GetComponentsInChildren<TabButton>(true), button => button.ID == id);
    }

    [Fact]
    public void TabButtonsSlideTheirTabInAndDisableOnlyTheOpenTabsButton()
    {
        MainMenuManager mainMenu = OpenMainMenu();
        // FIGHT is the tab open on entry, and its own button is the one disabled.
        Assert.True(TabOf(mainMenu, MainMenuTabNavigation.TabID.FIGHT).gameObject.activeSelf);
        Assert.False(TabButtonOf(mainMenu, MainMenuTabNavigation.TabID.FIGHT).myButton.interactable);

        TabButtonOf(mainMenu, MainMenuTabNavigation.TabID.WEAPONS).OpenTab();
        // One second lets the slide transition finish before the checks.
        EngineHost.Run(1f);

        Assert.False(TabOf(mainMenu, MainMenuTabNavigation.TabID.FIGHT).gameObject.activeSelf);
        Assert.True(TabOf(mainMenu, MainMenuTabNavigation.TabID.WEAPONS).gameObject.activeSelf);
        // Only the open tab's button is disabled, so FIGHT's becomes usable again as WEAPONS' is
        // switched off.
        Assert.True(TabButtonOf(mainMenu, MainMenuTabNavigation.TabID.FIGHT).myButton.interactable);
        Assert.False(TabButtonOf(mainMenu, MainMenuTabNavigation.TabID.WEAPONS).myButton.interactable);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PickingAnAreaShowsItsRoundsAndAPlayableRoundLeadsToTheSlotsAndTheFight()
    {
        MainMenuManager mainMenu = OpenMainMenu();
        GameManager gameManager = mainMenu.GameManager;
        // Popups are registered by name before the tap that should open them, so OpenPopupName can
        // report them.
        MenuFixtures.RegisterPopup("Unlock This By Popup", typeof(PopUp));
        UILevel[] areas = ((FightTabManager)TabOf(mainMenu, MainMenuTabNavigation.TabID.FIGHT)).levels;
        // On this save only the first area is unlocked.
        Assert.False(areas[0].lockedImage.activeSelf);
        Assert.True(areas[1].lockedImage.activeSelf);

        // A locked area opens the unlock popup instead of its rounds.
        areas[1].OpenPoster();
        Assert.Equal("Unlock This By Popup", MenuFixtures.OpenPopupName());
        areas[0].OpenPoster();
        EngineHost.Run(2f);
        UIRoundSelection rounds = Panel<UIRoundSelection>(mainMenu, MainMenuPanelID.ROUND_SELECTION);
        Assert.True(rounds.gameObject.activeSelf);
        UIRoundCard[] cards = rounds.panel.GetComponentsInChildren<UIRoundCard>();
        // The area shows ten round cards, and only the first is playable.
        Assert.Equal(10, cards.Length);
        Assert.False(cards[0].lockedImage.activeSelf);
        Assert.True(cards[1].lockedImage.activeSelf);

        cards[0].OpenPoster();
        EngineHost.Run(2f);
        SlotSelectionPanel slots = Panel<SlotSelectionPanel>(mainMenu, MainMenuPanelID.SLOT_SELECTION);
        Assert.True(slots.gameObject.activeSelf);
        // The slot panel replaces the round selection rather than stacking over it.
        Assert.False(rounds.gameObject.activeSelf);
        MenuFixtures.RegisterPopup("Out Of Energy Popup", typeof(PopUp));
        // The old energy value is kept so it can be restored for the second attempt.
        int energy = gameManager.gameLoader.GameData.energy_system_units;
        gameManager.gameLoader.GameData.energy_system_units = 0;
        slots.StartFight();
        EngineHost.Run(0.5f);
        Assert.Equal("Out Of Energy Popup", MenuFixtures.OpenPopupName());
        // With no energy the fight does not start and the scene stays the main menu.
        Assert.Equal("Main Menu", EngineHost.ActiveScene);

        // Restored before retrying; left at zero, the out-of-energy popup would open again.
        gameManager.gameLoader.GameData.energy_system_units = energy;
        slots.StartFight();
        EngineHost.Run(0.5f);
        Assert.Equal("Lab_Round_1", EngineHost.ActiveScene);
        // A started fight costs one energy unit, e.g. 5 before gives 4 after.
        Assert.Equal(energy - 1, gameManager.gameLoader.GameData.energy_system_units);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheThirdSlotUnlocksForGemsWhileNoVideoIsOffered()
    {
        MainMenuManager mainMenu = OpenMainMenu();
        GameManager gameManager = mainMenu.GameManager;
        MenuFixtures.RegisterPopup("Unlock Slot Popup", typeof(UnlockSlotPopup), typeof(PopUpAnimation));
        // 80 gems covers the 50-gem cost checked below, leaving 30.
        gameManager.gameLoader.GameData.currentHardCurrency = 80;
        LevelData round = gameManager.levelLoader.LevelList[0];
        // Opens the slot panel straight from round data, skipping the fight tab; TransitionID.NONE
        // means no transition to wait for.
        mainMenu.PanelNagivation.OpenPanelWithID(MainMenuPanelID.SLOT_SELECTION, TransitionID.NONE, round);
        SlotSelectionPanel slots = Panel<SlotSelectionPanel>(mainMenu, MainMenuPanelID.SLOT_SELECTION);

        slots.slotLock.TryToUnlockSlot();
        EngineHost.Run(0.5f);
        UnlockSlotPopup popup = Object.FindObjectOfType<UnlockSlotPopup>();
        Assert.Equal("50", popup.costText.text);
        Assert.False(popup.watchVideo.activeSelf);
        // WatchVideo is called while the video offer is hidden; the gem count below shows that
        // only the gem unlock took place: 80 - 50 = 30.
        popup.WatchVideo();
        popup.UnlockSlot();
        EngineHost.Run(0.5f);

        Assert.Equal(30, gameManager.gameLoader.GameData.currentHardCurrency);
        Assert.True(gameManager.gameLoader.GameData.slotIsUnlocked);
        Assert.True(slots.slotLock.animator.GetBool("unlock_permanent"));
        // A successful unlock closes the popup.
        Assert.Null(MenuFixtures.OpenPopupName());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void OffersGiveTimedIllumiAndTheSocialRewardsOnReturnButNoVideoRewardAndOpenTheConfiguredLinks()
    {
        MainMenuManager mainMenu = OpenMainMenu(gameManager =>
        {
            // The link is set before Enter, so the custom deal card is built with it.
            gameManager.amazonManager.configHandler.Configuration.mega_deal_link_2 = "https://deal.example/2";
            // Building gives the offers panel its five card templates before the panel is created.
            MainMenuScene.Building = menu =>
            {
                UIMegaDealsManager offers = MainMenuScene.Panel<UIMegaDealsManager>(menu, MainMenuPanelID.MEGA_DEALS);
                offers.illumiDealUI = MainMenuScene.Card<UIFreeIllumiDeal>();
                offers.watchVidelDealUI = MainMenuScene.Card<UIWatchVideoDeal>();
                offers.facebookDealUI = MainMenuScene.Card<UIFacebookDeal>();
                offers.twitterDealUI = MainMenuScene.Card<UITwitterDeal>();
                offers.urlDealUI1 = MainMenuScene.Card<UICustomDeal>();
            };
        });
        GameData data = mainMenu.GameManager.gameLoader.GameData;
        mainMenu.PanelNagivation.OpenPanelWithID(MainMenuPanelID.MEGA_DEALS);
        UIMegaDealsManager panel = Panel<UIMegaDealsManager>(mainMenu, MainMenuPanelID.MEGA_DEALS);
        // Assert.Single fails unless exactly one custom deal card exists, then returns it so its
        // Action can open the configured link.
        Assert.Single(panel.container.GetComponentsInChildren<UICustomDeal>()).Action();
        Assert.Contains("Application.OpenURL: https://deal.example/2", EngineHost.Log);

        UIFreeIllumiDeal free = panel.container.GetComponentInChildren<UIFreeIllumiDeal>();
        Assert.True(free.claimState.activeSelf);
        free.Action();
        // The free claim leaves 1050 illumi, the figure the later steps build on.
        Assert.Equal(1050, data.currentIllumi);
        Assert.False(free.claimState.activeSelf);
        // The next free claim is set about four hours ahead; the 3.9 lower bound allows for the
        // time the test takes.
        Assert.InRange((data.freeIllumiDateTime - DateTime.UtcNow).TotalHours, 3.9, 4.0);

        // The video and social deals are used while MainMenuScene.Online is in effect and checked
        // once it is disposed.
        using (MainMenuScene.Online())
        {
            panel.container.GetComponentInChildren<UIWatchVideoDeal>().Action();
            EngineHost.Run(0.5f);
            // The video deal pays nothing here and leaves its wait time no later than now.
            Assert.Equal(1050, data.currentIllumi);
            Assert.True(data.watch_video_wait_time <= DateTime.UtcNow);

            panel.container.GetComponentInChildren<UIFacebookDeal>().Action();
            panel.container.GetComponentInChildren<UITwitterDeal>().Action();
        }
        // Tapping the social deals records them but pays nothing yet.
        Assert.Equal(1050, data.currentIllumi);
        Assert.True(data.facebookLiked && data.twitterFollowed);
        EngineHost.SendApplicationFocus(true);
        // The app regaining focus pays both social rewards at once: 1050 + 200 = 1250.
        Assert.Equal(1250, data.currentIllumi);
        EngineHost.Run(3f);
        // Three seconds later both social cards have been removed from the container.
        Assert.Null(panel.container.GetComponentInChildren<UIFacebookDeal>());
        Assert.Null(panel.container.GetComponentInChildren<UITwitterDeal>());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ARoundsLeaderboardShowsTheCachedScoresOrAnInternetErrorWithoutThem()
    {
        MainMenuManager mainMenu = OpenMainMenu(gameManager => MainMenuScene.Building = menu =>
        {
            // Builds the leaderboard panel with its tab, entry and frame components.
            LeaderboardMainMenuPanel panel = MainMenuScene.Panel<LeaderboardMainMenuPanel>(menu, MainMenuPanelID.LEADERBOARDS, typeof(LeaderboardTabs),
                typeof(GlobalLeaderboard), typeof(FriendsLeaderboard), typeof(PlayerLeaderboardScore), typeof(AllStartLeadeboardTab),
                typeof(AllStarLeaderboard), typeof(FacebookPosterButton), typeof(UITopEntry));
            // Each global leaderboard entry prefab also carries a round frame.
            MenuFixtures.Add(panel.leaderboardTabs.globalLeaderboard.prefab.gameObject, typeof(UIRoundLeaderBoardFrame));
            // Only the global leaderboard stays active, so the entries checked below can come only
            // from it.
            panel.leaderboardTabs.friendsLeaderboard.gameObject.SetActive(false);
        });
        GameManager gameManager = mainMenu.GameManager;
        MenuFixtures.RegisterPopup("Internet Error Popup", typeof(PopUp));
        // Opens the round selection for the "LABS" area directly.
        mainMenu.PanelNagivation.OpenPanelWithID(MainMenuPanelID.ROUND_SELECTION, TransitionID.NONE, "LABS");
        UIRoundCard card = Panel<UIRoundSelection>(mainMenu, MainMenuPanelID.ROUND_SELECTION).panel.GetComponentInChildren<UIRoundCard>();

        card.OpenLeaderBoard();
        // With no cached scores, opening a leaderboard shows the internet error popup.
        Assert.Equal("Internet Error Popup", MenuFixtures.OpenPopupName());

        // Caches scores for two rounds; only Lab_Round_1's belong to the first card.
        gameManager.leaderboardsLoader.SaveGlobalLeaderboard(new Dictionary<string, List<LeaderboardFBEntry>>
        {
            { "Lab_Round_1", new List<LeaderboardFBEntry> { new LeaderboardFBEntry("Ann", 900, "1", "Lab_Round_1"), new LeaderboardFBEntry("Bob", 700, "2", "Lab_Round_1") } },
            { "Lab_Round_2", new List<LeaderboardFBEntry> { new LeaderboardFBEntry("Cid", 800, "3", "Lab_Round_2") } }
        });
        card.OpenLeaderBoard();
        EngineHost.Run(2f);

        LeaderboardMainMenuPanel leaderboard = Panel<LeaderboardMainMenuPanel>(mainMenu, MainMenuPanelID.LEADERBOARDS);
        Assert.True(leaderboard.gameObject.activeSelf);
        UITopEntry[] entries = leaderboard.leaderboardTabs.globalLeaderboard.content.GetComponentsInChildren<UITopEntry>();
        // Only round 1's entries appear, in the order saved; Cid from round 2 is left out.
        Assert.Equal(new[] { "Ann", "Bob" }, Array.ConvertAll(entries, entry => entry.entryName.text));
        // The global button is disabled, as the tab button of the open tab is.
        Assert.False(leaderboard.leaderboardTabs.globalButton.interactable);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SettingsLeadToSupportLinksTheContactMailAndTheScrollingCredits()
    {
        MainMenuManager mainMenu = OpenMainMenu();
        mainMenu.PanelNagivation.OpenPanelWithID(MainMenuPanelID.SETTINGS);
        UISettingsPanel settings = Panel<UISettingsPanel>(mainMenu, MainMenuPanelID.SETTINGS);
        // Both texts are the ones shown while not signed in.
        Assert.Equal("Login", settings.googlePlayText.text);
        Assert.Equal("CONNECT", settings.facebookButton.title.text);

        settings.OpenSupportPanel();
        SupportPanelContent support = Panel<SupportPanelContent>(mainMenu, MainMenuPanelID.SUPPORT);
        Assert.True(support.gameObject.activeSelf);
        // The support panel replaces settings rather than stacking over it.
        Assert.False(settings.gameObject.activeSelf);
        support.FAQ();
        support.ContactUs();
        Assert.Contains("Application.OpenURL: https://www.studio.example/game/faq/", EngineHost.Log);
        // Only the start of the mail link is fixed; the body is checked no further.
        Assert.Contains(EngineHost.Log, line => line.StartsWith("Application.OpenURL: mailto:support@game.example?subject=Game%20Support&body="));

        support.Credits();
        UICredits credits = Panel<UICredits>(mainMenu, MainMenuPanelID.CREDITS);
        // The credits' starting height, used for the scroll and the reset checks.
        float top = credits.scrollingCredits.position.y;
        EngineHost.Run(1f);
        // In one second the credits scroll up by more than 50 units.
        Assert.True(credits.scrollingCredits.position.y > top + 50f);
        credits.BackButton();
        // Back returns the credits to their starting height and reopens the support panel.
        Assert.Equal(top, credits.scrollingCredits.position.y);
        Assert.True(support.gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RateUsShowsOnceAfterTheConfiguredRoundAndYesOpensTheStore()
    {
        // Boots without entering the menu; rounds are loaded straight through LoadingManager.
        GameManager gameManager = MainMenuScene.Boot();
        MenuFixtures.RegisterPopup("Rate us Popup", typeof(RateUs), typeof(PopUpAnimation));
        // Both rounds are registered as scenes so LoadingManager.LoadScene can load them.
        MenuFixtures.RegisterScenes("Lab_Round_2", "Lab_Round_3");
        LoadingManager.LoadScene("Lab_Round_2");
        EngineHost.Run(0.5f);
        gameManager.views.ShowRateUsPopUp();
        // After round 2 the rate popup is not shown.
        Assert.Null(MenuFixtures.OpenPopupName());

        LoadingManager.LoadScene("Lab_Round_3");
        EngineHost.Run(0.5f);
        // After round 3 the same call opens it.
        gameManager.views.ShowRateUsPopUp();
        RateUs rateUs = Object.FindObjectOfType<RateUs>();
        // Half a second lets the popup animation finish before Yes is pressed.
        EngineHost.Run(0.5f);
        rateUs.Yes();
        // Yes shows the follow-up panel instead of closing the popup.
        Assert.True(rateUs.pressYesPanel.activeSelf);
        rateUs.RateOBROTRA();
        EngineHost.Run(0.5f);
        Assert.Contains("Application.OpenURL: http://rate.example/yesprompt", EngineHost.Log);
        // Rating opens the store link and closes the popup.
        Assert.Null(MenuFixtures.OpenPopupName());

        gameManager.views.ShowRateUsPopUp();
        // Once the player has rated, later calls show nothing.
        Assert.Null(MenuFixtures.OpenPopupName());
        Assert.Empty(EngineHost.Exceptions);
    }

    static UINotificationIndicator Badge(MainMenuManager menu, params NotificationManager.NotificationsID[] ids)
    {
        // Adds an indicator on a new "Badge" child of the menu that sums the given notification
        // IDs.
        UINotificationIndicator badge = (UINotificationIndicator)MenuFixtures.Add(MainMenuScene.Child(menu.transform, "Badge"), typeof(UINotificationIndicator));
        badge.ids = ids;
        return badge;
    }

    [Fact]
    public void BadgesCountWhatIsWaitingAndHideWhenNothingIs()
    {
        // Assigned inside the Building callback, which runs during Enter, so they hold the badges
        // once OpenMainMenu returns.
        UINotificationIndicator offers = null;
        UINotificationIndicator weaponBox = null;
        MainMenuManager mainMenu = OpenMainMenu(gameManager => MainMenuScene.Building = menu =>
        {
            offers = Badge(menu, NotificationManager.NotificationsID.FREE_ILLUMI, NotificationManager.NotificationsID.WATCH_VIDEO);
            weaponBox = Badge(menu, NotificationManager.NotificationsID.WEAPON_BOX);
        });
        GameData data = mainMenu.GameManager.gameLoader.GameData;
        // The offers badge counts free illumi and the video, both waiting: 2; the weapon box badge
        // shows 1.
        Assert.Equal("2", offers.notificationNumber.text);
        Assert.Equal("1", weaponBox.notificationNumber.text);

        data.freeIllumiDateTime = DateTime.UtcNow.AddHours(1);
        // After changing data the test refreshes that ID so the badges recount.
        mainMenu.NotificationManager.UpdateNotifications(NotificationManager.NotificationsID.FREE_ILLUMI);
        data.currentIllumi = 2500;
        mainMenu.NotificationManager.UpdateNotifications(NotificationManager.NotificationsID.WEAPON_BOX);
        // Free illumi now an hour away leaves the offers badge at 1; 2500 illumi puts the weapon
        // box badge at 2.
        Assert.Equal("1", offers.notificationNumber.text);
        Assert.Equal("2", weaponBox.notificationNumber.text);

        data.currentIllumi = 999;
        mainMenu.NotificationManager.UpdateNotifications(NotificationManager.NotificationsID.WEAPON_BOX);
        // At 999 illumi the weapon box badge has nothing to count and hides, while the offers
        // badge stays.
        Assert.False(weaponBox.gameObject.activeSelf);
        Assert.True(offers.gameObject.activeSelf);
    }

    [Fact]
    public void DailyChallengeCardsStartTheirChallengeAndPayIllumiThenTheGemBonus()
    {
        MainMenuManager mainMenu = OpenMainMenu();
        MenuFixtures.RegisterPopup("Daily Challenges PopUp", typeof(PopUp));
        mainMenu.TabNavigation.OpenTab(MainMenuTabNavigation.TabID.CHALLENGES);
        // Opening the challenges tab shows the daily challenges popup.
        Assert.Equal("Daily Challenges PopUp", MenuFixtures.OpenPopupName());
        ChallengeCard[] cards = mainMenu.TabNavigation.GetComponentsInChildren<ChallengeCard>();
        // Three challenge cards, one per ID in TodaysIds.
        Assert.Equal(3, cards.Length);
        cards[1].ChooseChallenge();
        EngineHost.Run(0.5f);
        Assert.Equal("Challenges", EngineHost.ActiveScene);
        // The chosen card's ID, the second of today's, is kept in the static SelectedChalengeID
        // for the Challenges scene.
        Assert.Equal(mainMenu.GameManager.challengesLoader.TodaysIds[1], ChallengeCard.SelectedChalengeID);

        // Boots a fresh menu with all of today's challenges completed before Enter.
        mainMenu = OpenMainMenu(gameManager =>
        {
            foreach (string id in gameManager.challengesLoader.TodaysIds)
            {
                gameManager.challengesLoader.ChallengeCompleted(id);
            }
        });
        GameData data = mainMenu.GameManager.gameLoader.GameData;
        mainMenu.TabNavigation.OpenTab(MainMenuTabNavigation.TabID.CHALLENGES);
        ChallengeFinalCard final = mainMenu.TabNavigation.GetComponentInChildren<ChallengeFinalCard>();
        // The gem bonus cannot be claimed while any card's reward is unclaimed.
        Assert.False(final.claimButton.interactable);
        foreach (ChallengeCard card in mainMenu.TabNavigation.GetComponentsInChildren<ChallengeCard>())
        {
            card.ClaimChallenge();
        }
        // Three seconds let the reward animations finish.
        EngineHost.Run(3f);
        // The three claims leave 1300 illumi.
        Assert.Equal(1300, data.currentIllumi);
        Assert.Equal("3/3 Completed", final.counter.text);
        final.ClaimGems();
        EngineHost.Run(3f);

        // The bonus adds the configured gem reward to the 25 gems held.
        Assert.Equal(25 + mainMenu.GameManager.amazonManager.configHandler.Configuration.challenges_gem_reward, data.currentHardCurrency);
        // Once the bonus is paid the tab shows its final text.
        Assert.True(((ChallengesTab)TabOf(mainMenu, MainMenuTabNavigation.TabID.CHALLENGES)).finalText.gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    static void Pointer(MainMenuTutorialPopupManager pointers, TutorialOverlayBehavior.OverlayID id)
    {
        // The child is named after the ID so tests can find it with transform.Find("WEAPONS_TAB").
        GameObject go = MainMenuScene.Child(pointers.transform, id.ToString());
        // Pointers start hidden; the tutorial shows them.
        go.SetActive(false);
        MainMenuScene.Child(go.transform, "Animation", typeof(Animator));
        ((MainMenuTutorialPopupID)MenuFixtures.Add(go, typeof(MainMenuTutorialPopupID))).ID = id;
    }

    // Boots with the lab tutorial played, gives the main menu scene its tutorial with pointers for the given steps
    // and taps Start into the main menu.
    static MainMenuTutorialPopupManager StartWithTutorial(GameManager gameManager, params TutorialOverlayBehavior.OverlayID[] ids)
    {
        // Marks part 1 and the lab tutorial as done, so the main menu tutorial is next.
        gameManager.tutorialLoader.TutorialPart1Completed();
        gameManager.tutorialLoader.HasShowedLabTutorial();
        // The dialog prefab is registered as a resource for the UIDialogs singleton.
        EngineHost.RegisterResource("UIDialogs", MenuFixtures.Prefab("UIDialogs", typeof(UIDialogs), typeof(UIHeadChatText)));
        GameObject prefab = MenuFixtures.Prefab("MainMenuTutorial", typeof(MainMenuTutorial), typeof(TutorialOverlayBehavior), typeof(MainMenuTutorialPopupManager));
        TutorialOverlayBehavior overlay = prefab.GetComponent<MainMenuTutorial>().overlayBehavior;
        // Two sound effect entries for the overlay.
        overlay.tutorialFXs = new AudioPrefab[2];
        foreach (TutorialOverlayBehavior.OverlayID id in ids)
        {
            Pointer(overlay.popupManager, id);
        }
        // Building hands the main menu scene the tutorial prefab set up above.
        MainMenuScene.Building = menu => menu.tutorialCheck.tutorialPrefab = prefab.GetComponent<MainMenuTutorial>();

        // Starts from the title panel rather than MainMenuScene.Enter.
        GameHost.Title.panel.StartGame();
        // RunUntil returns false if no tutorial manager exists within five seconds, failing the
        // test.
        Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<MainMenuTutorialPopupManager>() != null, 5f));
        return Object.FindObjectOfType<MainMenuTutorialPopupManager>();
    }

    [Fact]
    public void TheFirstMainMenuVisitTalksThenPointsAtTheWeaponsTabAndThenTheWeaponBox()
    {
        // Gems start at 0 so the tutorial's grant can be measured.
        GameManager gameManager = MainMenuScene.Boot(false);
        gameManager.gameLoader.GameData.currentHardCurrency = 0;
        MainMenuTutorialPopupManager pointers = StartWithTutorial(gameManager, TutorialOverlayBehavior.OverlayID.WEAPONS_TAB, TutorialOverlayBehavior.OverlayID.WEAPON_BOX);
        EngineHost.Run(1.5f);
        // The tutorial grants exactly the cost of a common box.
        Assert.Equal(HCSystem.HCCostFromRarity(Rarety.COMMON), gameManager.gameLoader.GameData.currentHardCurrency);
        UIDialogs dialog = PrefabMonoSingleton<UIDialogs>.Instance;
        Assert.True(dialog.gameObject.activeSelf);
        // Advances the dialog up to 20 times, 0.3 seconds apart, until the weapons pointer shows;
        // the bound keeps the test from looping forever.
        for (int i = 0; i < 20 && !pointers.transform.Find("WEAPONS_TAB").gameObject.activeSelf; i++)
        {
            dialog.Next();
            EngineHost.Run(0.3f);
        }

        Assert.Equal("TAP THE WEAPONS TAB", pointers.transform.Find("WEAPONS_TAB").GetComponent<MainMenuTutorialPopupID>().textComponent.text);
        // Tapping the target opens the weapons tab, hides its pointer and shows the weapon box
        // pointer.
        pointers.OnTargetTapped();
        EngineHost.Run(1f);
        MainMenuManager mainMenu = MonoSingleton<MainMenuManager>.Instance;
        Assert.True(TabOf(mainMenu, MainMenuTabNavigation.TabID.WEAPONS).gameObject.activeSelf);
        Assert.False(pointers.transform.Find("WEAPONS_TAB").gameObject.activeSelf);
        Assert.Equal("CLAIM A WEAPON BOX", pointers.transform.Find("WEAPON_BOX").GetComponent<MainMenuTutorialPopupID>().textComponent.text);
        Assert.True(pointers.transform.Find("WEAPON_BOX").gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void OnAReturnVisitOpeningTheLabsPointsAtItsFirstRound()
    {
        GameManager gameManager = MainMenuScene.Boot(false);
        // Part 1 already shown makes this a return visit.
        gameManager.tutorialLoader.HasShowedMainMenuTutorialPart1();
        MainMenuTutorialPopupManager pointers = StartWithTutorial(gameManager, TutorialOverlayBehavior.OverlayID.ROUND_1);
        EngineHost.Run(1f);
        MainMenuManager mainMenu = MonoSingleton<MainMenuManager>.Instance;

        ((FightTabManager)TabOf(mainMenu, MainMenuTabNavigation.TabID.FIGHT)).levels[0].OpenPoster();
        EngineHost.Run(2f);

        Assert.True(Panel<UIRoundSelection>(mainMenu, MainMenuPanelID.ROUND_SELECTION).gameObject.activeSelf);
        // With the round selection open, the tutorial points at round 1.
        Assert.True(pointers.transform.Find("ROUND_1").gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }
}
