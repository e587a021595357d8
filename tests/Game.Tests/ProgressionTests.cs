/*
 * Checks the profile and menu flow across restarts. Each test boots a fresh profile with
 * BootTests.BootFresh, drives the game through its loaders and menus, then usually calls
 * MenuFixtures.Reboot to prove that what was saved is read back. The tests cover the ten save
 * records, where the title's start button leads as tutorial steps are marked done, the loading
 * screen's tip, the forced-update popup, mission and daily challenge rewards, settings, and the
 * daily reset of the ad counters. Most tests end by asserting that EngineHost.Exceptions is empty,
 * so any exception the engine logged during the run fails them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressionTests
{
    [Fact]
    public void AFreshProfileSavesTheTenRecordsAndARestartReadsThemBack()
    {
        GameManager game = BootTests.BootFresh();
        // A fresh profile starts with 10 energy units and exactly three challenges for today.
        Assert.Equal(10, game.gameLoader.GameData.energy_system_units);
        Assert.Equal(3, game.challengesLoader.TodaysIds.Count);
        // Finishing the first tutorial part is the step this test expects to write all ten
        // records, data1 to data10.
        game.tutorialLoader.TutorialPart1Completed();
        for (int i = 1; i <= 10; i++)
        {
            Assert.True(MenuFixtures.SaveExists("data" + i), "data" + i + " was not saved");
        }
        game.gameLoader.EquipedBeast("Flamer");

        // Reboot starts the game again from disk, so every assert below reads saved data, not the
        // live objects.
        game = MenuFixtures.Reboot();

        Assert.Equal("Flamer", game.gameLoader.GameData.EquipedBeast);
        Assert.Equal(1000, game.gameLoader.GameData.currentIllumi);
        Assert.Equal(25, game.gameLoader.GameData.currentHardCurrency);
        Assert.True(game.tutorialLoader.TutorialData.hasShowedPart1Tutorial);
        // Only the first lab round is unlocked at this point.
        Assert.Equal(new[] { "Lab_Round_1" }, game.levelLoader.GetUnlockedLevels().ToArray());
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Presses start on the title and returns the scene it ends in. It waits up to 3 s for the
    /// title to go, then up to 1 s to get past "Loading". If the title never unloads, RunUntil
    /// simply times out and the title's name is returned; the daily wheel case relies on that.
    /// </summary>
    static string StartFromTitle(GameManager game)
    {
        MenuFixtures.RegisterScenes("Tutorial Part 1", "Lab_Round_1", "Main Menu");
        GameHost.Title.panel.StartGame();
        EngineHost.RunUntil(() => EngineHost.ActiveScene != GameHost.TitleSceneName, 3f);
        EngineHost.RunUntil(() => EngineHost.ActiveScene != "Loading", 1f);
        return EngineHost.ActiveScene;
    }

    [Fact]
    public void StartLeadsThroughTheTutorialAndTheFirstLabRoundThenTheDailyWheelOrTheMainMenu()
    {
        GameManager game = BootTests.BootFresh();
        // With nothing done, start leads into the first tutorial part.
        Assert.Equal("Tutorial Part 1", StartFromTitle(game));

        game = MenuFixtures.Reboot();
        game.tutorialLoader.TutorialPart1Completed();
        // With the first tutorial part marked done, start goes to the first lab round.
        Assert.Equal("Lab_Round_1", StartFromTitle(game));

        game = MenuFixtures.Reboot();
        game.tutorialLoader.HasShowedLabTutorial();
        game.tutorialLoader.HasShowedMainMenuTutorialPart2();
        // Once the lab and second main-menu tutorials are marked shown, start stays on the title
        // and opens the daily bonus wheel instead. Afterwards the bonus counts as no longer
        // available.
        Assert.Equal(GameHost.TitleSceneName, StartFromTitle(game));
        Assert.True(GameHost.Title.panel.dailyBonus.gameObject.activeInHierarchy);
        Assert.False(game.gameLoader.GetDailyBonusAvailable());

        game = MenuFixtures.Reboot();
        // With the day's bonus already spent, the next start goes straight to the Main Menu.
        Assert.Equal("Main Menu", StartFromTitle(game));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheLoadingScreenShowsOneOfTheTips()
    {
        GameManager game = BootTests.BootFresh();
        MenuFixtures.RegisterScenes("Main Menu");

        LoadingManager.LoadScene("Main Menu");
        // A single step shows the intermediate "Loading" scene, and the following step reaches the
        // target scene.
        EngineHost.Step(MenuFixtures.Dt);

        Assert.Equal("Loading", EngineHost.ActiveScene);
        // The tip text must be one of the entries the tips loader holds.
        Assert.Contains(UnityEngine.Object.FindObjectOfType<UILoadingPanel>().tipsText.text, game.tipsLoader.TipList);
        EngineHost.Step(MenuFixtures.Dt);
        Assert.Equal("Main Menu", EngineHost.ActiveScene);
    }

    [Fact]
    public void AHigherVersionOnTheServerForcesAnUpdate()
    {
        BootTests.BootFresh();
        // With the default configuration, booting opens no popup.
        Assert.Null(MenuFixtures.OpenPopupName());

        // A version code of 1.3 in the server configuration is what the test treats as newer than
        // the build.
        Amazon.Lambda.GameServerStandIn.SetConfigForTest("version_code", 1.3f);
        // The popup must be registered inside the reboot callback so that it exists when the boot
        // checks the version.
        MenuFixtures.Reboot(() => MenuFixtures.RegisterPopup("Force Update Popup", typeof(ForceUpdatePopUp), typeof(PopUpAnimation)));

        Assert.Equal("Force Update Popup", MenuFixtures.OpenPopupName());
    }

    // Opens the main menu's missions panel: the mission cards it shows.
    static UIMission[] OpenMissions(MainMenuManager menu)
    {
        menu.PanelNagivation.OpenPanelWithID(MainMenuPanelID.MISSIONS);
        return ((MissionsMainMenuPanel)menu.PanelNagivation.RetrievePanelWithID(MainMenuPanelID.MISSIONS)).uiMissions.holder.GetComponentsInChildren<UIMission>();
    }

    [Fact]
    public void MissionsProgressAfterTheTutorialAndAClaimedOnePaysItsRewardAndMakesWayForTheNext()
    {
        GameManager game = MainMenuScene.Boot(false);
        game.tutorialLoader.TutorialPart1Completed();
        game.tutorialLoader.HasShowedLabTutorial();
        game.tutorialLoader.HasShowedMainMenuTutorialPart1();
        game.tutorialLoader.HasShowedMainMenuTutorialPart2();
        MenuFixtures.RegisterPopup("Mission complete Popup", typeof(MissionCompletePopUp)).AddComponent<Animator>();
        MainMenuManager menu = MainMenuScene.Enter(m => MainMenuScene.Panel<MissionsMainMenuPanel>(m, MainMenuPanelID.MISSIONS, typeof(UIMissions), typeof(UIMission), typeof(UIMissionAnimation)));
        // A mission with a target above 1 is picked so that progress can be checked over several
        // steps.
        Mission mission = OpenMissions(menu).First(c => c.Mission.target > 1).Mission;
        // Before round two of the tutorial is completed, checking the mission does not count:
        // progress stays 0.
        game.missionsLoader.CheckIfMissionIsCompleted(mission.reference);
        Assert.Equal(0, mission.progress);
        game.tutorialLoader.TutorialRoundTwoCompleted();

        // The popup must stay closed through the first target−1 checks and open only after the
        // last one. For a target of 3, it opens after the third check.
        for (int i = 0; i < mission.target; i++)
        {
            Assert.Null(MenuFixtures.OpenPopupName());
            game.missionsLoader.CheckIfMissionIsCompleted(mission.reference);
        }

        Assert.Equal("Mission complete Popup", MenuFixtures.OpenPopupName());
        // Home to the main menu, as after a round.
        LoadingManager.LoadScene("Main Menu");
        EngineHost.Run(1f);
        UIMission card = OpenMissions(MonoSingleton<MainMenuManager>.Instance).Single(c => c.Mission.reference == mission.reference);
        Assert.Equal(mission.target + " / " + mission.target, card.remaining.text);
        Assert.True(card.claimVideo.activeSelf);
        card.ClaimIllumi();
        // Claiming adds the mission's reward to the fresh profile's 1000 illumi.
        Assert.Equal(1000 + mission.reward, game.gameLoader.GameData.currentIllumi);
        // The claimed card is refilled at once with a different mission, and the reboot below
        // checks that this swap was saved.
        Assert.NotEqual(mission.reference, card.Mission.reference);
        game = MenuFixtures.Reboot();
        Assert.DoesNotContain(mission.reference, game.missionsLoader.ActiveMissions.Select(m => m.reference));
        Assert.Contains(card.Mission.reference, game.missionsLoader.ActiveMissions.Select(m => m.reference));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TodaysThreeChallengesAreTheSameForEveryoneAndClaimingAllThreeUnlocksTheGemCard()
    {
        // Today's ids from one fresh boot must equal those of a second, separate boot, which shows
        // the daily picks do not depend on the profile.
        string[] today = BootTests.BootFresh().challengesLoader.TodaysIds.ToArray();
        GameManager game = MainMenuScene.Boot();
        Assert.Equal(today, game.challengesLoader.TodaysIds);
        MenuFixtures.RegisterPopup("Daily Challenges PopUp", typeof(ChallengesExplanationPopup), typeof(PopUpAnimation));
        MainMenuTabNavigation tabs = MainMenuScene.Enter().TabNavigation;
        tabs.OpenTab(MainMenuTabNavigation.TabID.CHALLENGES);
        // The first visit to the challenges tab opens its explanation popup.
        Assert.Equal("Daily Challenges PopUp", MenuFixtures.OpenPopupName());
        Assert.Equal(3, tabs.GetComponentsInChildren<ChallengeCard>().Length);
        foreach (string id in today)
        {
            game.challengesLoader.ChallengeCompleted(id);
        }
        // Switching away and back rebuilds the cards, so they show the completions recorded above.
        tabs.OpenTab(MainMenuTabNavigation.TabID.FIGHT);
        EngineHost.Run(1f);
        tabs.OpenTab(MainMenuTabNavigation.TabID.CHALLENGES);

        foreach (ChallengeCard card in tabs.GetComponentsInChildren<ChallengeCard>())
        {
            Assert.True(card.claim.activeSelf);
            card.ClaimChallenge();
            // Each claim is given 3 s to play out before the next card is claimed.
            EngineHost.Run(3f);
        }

        // 1300 is the fresh 1000 illumi plus 300 paid in total over the three claims.
        Assert.Equal(1300, game.gameLoader.GameData.currentIllumi);
        ChallengeFinalCard gems = tabs.GetComponentInChildren<ChallengeFinalCard>();
        Assert.Equal("3/3 Completed", gems.counter.text);
        gems.ClaimGems();
        // The gem card adds 10 to the fresh profile's 25 hard currency.
        Assert.Equal(35, game.gameLoader.GameData.currentHardCurrency);
        Assert.True(game.challengesLoader.FinalCardHasBeenClaimed);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void VolumesAndHandednessChosenInTheSettingsSurviveARestart()
    {
        GameManager game = BootTests.BootFresh();
        GameObject panel = new GameObject("Settings Panel", typeof(RectTransform));
        // The panel is kept inactive while Settings and FlipControls are added and wired. Unity
        // defers their Awake until SetActive(true) below, when the sliders, listeners and button
        // graphics already exist.
        panel.SetActive(false);
        Settings settings = (Settings)MenuFixtures.Add(panel, typeof(Settings));
        settings.musicSlider.onValueChanged.AddListener(settings.MusicSlider);
        settings.sfxSlider.onValueChanged.AddListener(settings.SFXSlider);
        FlipControls controls = (FlipControls)MenuFixtures.Add(panel, typeof(FlipControls));
        controls.leftButton.targetGraphic = controls.leftButton.gameObject.AddComponent<UnityEngine.UI.Image>();
        controls.rightButton.targetGraphic = controls.rightButton.gameObject.AddComponent<UnityEngine.UI.Image>();
        panel.SetActive(true);

        // Setting the slider's value fires onValueChanged, which reaches MusicSlider through the
        // listener added above.
        settings.musicSlider.value = 0.5f;
        controls.Flip();
        panel.SetActive(false);

        game = MenuFixtures.Reboot();
        Assert.Equal(0.5f, game.soundManager.musicSource.volume);
        // The SFX slider was never moved, so its volume is still 1 after the restart.
        Assert.Equal(1f, game.gameLoader.GetSFXSourceVolume());
        Assert.False(game.gameLoader.GameData.rightHandedControls);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheDailyAdCountersResetOnTheFirstLaunchOfANewDay()
    {
        GameManager game = BootTests.BootFresh();
        game.gameLoader.VideoWatched("skip_rewarded");
        game.gameLoader.VideoWatched("pack_rewarded");
        game = MenuFixtures.Reboot();
        Assert.Equal(1, game.gameLoader.GameData.missionAdCounter);
        // Moving the last update time back one day and saving makes the next boot count as the
        // first launch of a new day.
        game.gameLoader.GameData.lastUpdatedTime = DateTime.UtcNow.AddDays(-1);
        game.gameLoader.GameDataSave();

        game = MenuFixtures.Reboot();

        Assert.Equal(0, game.gameLoader.GameData.missionAdCounter);
        Assert.Equal(0, game.gameLoader.GameData.cardSwapAdCounter);
    }
}
