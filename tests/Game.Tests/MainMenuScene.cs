using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scenes and prefabs the menu and platform tests need, built from the game's own classes as the scenes hold them.
public static class MainMenuScene
{
    /// <summary>
    /// The fight tab gets one level per area in this order, and the round selection gets one
    /// character sprite slot per area.
    /// </summary>
    public static readonly string[] Areas = { "LABS", "SEWERS", "GAMES CONVENTION", "ILLUMINATI TOWER" };

    public static readonly string[] GameplayScenes = { "Tutorial Part 1", "Lab_Round_1", "Challenges" };

    // Boots a fresh profile to the title screen; with tutorialsDone the player has played through every tutorial.
    public static GameManager Boot(bool tutorialsDone = true)
    {
        // Building is static and outlives a test, so a builder from an earlier test must not reach
        // this scene.
        Building = null;
        GameManager gameManager = BootTests.BootFresh();
        Register();
        if (tutorialsDone)
        {
            TutorialLoader tutorials = gameManager.tutorialLoader;
            tutorials.TutorialPart1Completed();
            tutorials.HasShowedLabTutorial();
            tutorials.HasShowedMainMenuTutorialPart1();
            tutorials.HasGivenFreeWeaponBox();
            tutorials.HasShowedMainMenuTutorialPart2();
            tutorials.TutorialRoundTwoCompleted();
        }
        // The title asks the player to log in to Facebook half a second after it shows.
        EngineHost.Run(1f);
        return gameManager;
    }

    // The scenes the menu leads to, the store, the panels it loads and the main menu scene (again after a reboot).
    public static void Register()
    {
        MenuFixtures.RegisterScenes(GameplayScenes);
        MenuFixtures.RegisterStore();
        GameObject obtained = MenuFixtures.Prefab(PanelNames.WEAPON_OBTAINED, typeof(WeaponObtain), typeof(UIWeaponPurchase), typeof(UIWeaponShieldAnimator), typeof(AwardAnimation));
        obtained.GetComponentInChildren<UIWeaponShieldAnimator>(true).gameObject.AddComponent<Animator>();
        obtained.GetComponentInChildren<UIWeaponPurchase>(true).bgColors = new Color[3];
        // Loads of this panel by its Resources path find the prefab built here.
        EngineHost.RegisterResource("Prefabs/UI/Panels/" + PanelNames.WEAPON_OBTAINED, obtained);
        MenuFixtures.RegisterPanel(PanelNames.WEAPON_STAMP, typeof(GameplayPanel));
        // The scene is rebuilt on every load, so Building applies to each entry.
        EngineHost.RegisterScene("Main Menu", Build);
    }

    // Taps Start on the title, the daily bonus taken, into the main menu scene with what building adds to it.
    public static MainMenuManager Enter(Action<MainMenuManager> building = null)
    {
        // Build reads Building when the scene loads, so it must be set before Start is tapped.
        Building = building;
        GameManager.Instance.gameLoader.SaveDailyBonusCollection();
        GameHost.Title.panel.StartGame();
        Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "Main Menu", 5f));
        // The extra second lets the menu settle after the scene becomes active.
        EngineHost.Run(1f);
        return MonoSingleton<MainMenuManager>.Instance;
    }

    // A child is parented before its components are added, so that it wakes up with its parent.
    public static GameObject Child(Transform parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        // False keeps the new object's local position, rotation and scale instead of preserving
        // its world placement.
        go.transform.SetParent(parent, false);
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    public static T Child<T>(Transform parent, string name, params Type[] components) where T : Component
    {
        return Child(parent, name, components).GetComponent<T>();
    }

    // The main menu scene: the manager, the panel navigation with its shutter transition, the tabs and their buttons.
    public static void Build()
    {
        GameObject root = new GameObject("Main Menu", typeof(RectTransform), typeof(Canvas));
        // The root stays inactive while it is built, so no Awake or OnEnable runs before every
        // field is assigned.
        root.SetActive(false);
        MainMenuManager manager = root.AddComponent<MainMenuManager>();

        manager.PanelNagivation = Child<MainMenuPanelNavigation>(root.transform, "Panels", typeof(MainMenuPanelNavigation));
        MainMenuTransitionManager transition = Child<MainMenuTransitionManager>(root.transform, "Transition", typeof(Canvas), typeof(MainMenuTransitionManager));
        transition.canvas = transition.GetComponent<Canvas>();
        transition.topPart = (RectTransform)Child(transition.transform, "Top").transform;
        transition.bottomPart = (RectTransform)Child(transition.transform, "Bottom").transform;
        transition.logo = Child<Image>(transition.transform, "Logo", typeof(Image));
        transition.transitionLogos = new Transition[0];
        manager.PanelNagivation.transitionManager = transition;

        manager.TabNavigation = Child<MainMenuTabNavigation>(root.transform, "Tabs", typeof(MainMenuTabNavigation));
        foreach (MainMenuTabNavigation.TabID id in Enum.GetValues(typeof(MainMenuTabNavigation.TabID)))
        {
            GameObject tab = Child(manager.TabNavigation.transform, id + " Tab");
            // Only the FIGHT tab starts shown.
            tab.SetActive(id == MainMenuTabNavigation.TabID.FIGHT);
            if (id == MainMenuTabNavigation.TabID.FIGHT)
            {
                FightTabManager fight = (FightTabManager)MenuFixtures.Add(tab, typeof(FightTabManager), typeof(AllStarLeaderboardPoster));
                fight.levels = new UILevel[Areas.Length];
                for (int i = 0; i < Areas.Length; i++)
                {
                    fight.levels[i] = (UILevel)MenuFixtures.Add(Child(tab.transform, Areas[i]), typeof(UILevel));
                    fight.levels[i].LevelID = Areas[i];
                }
            }
            else if (id == MainMenuTabNavigation.TabID.CHALLENGES)
            {
                ChallengesTab challenges = (ChallengesTab)MenuFixtures.Add(tab, typeof(ChallengesTab), typeof(ChallengesManager));
                challenges.challengesManager.cardPrefab = Card<ChallengeCard>();
                challenges.challengesManager.cardFinalPrefab = Card<ChallengeFinalCard>();
            }
            else
            {
                tab.AddComponent<Tab>();
            }
            // This requires the fight and challenges tab components to be found as Tab.
            tab.GetComponent<Tab>().ID = id;
            GameObject buttonObject = Child(manager.TabNavigation.transform, id + " Tab Button", typeof(Image), typeof(Button));
            TabButton tabButton = buttonObject.AddComponent<TabButton>();
            tabButton.ID = id;
            tabButton.myButton = buttonObject.GetComponent<Button>();
            tabButton.myRectTransform = (RectTransform)buttonObject.transform;
        }

        Child(root.transform, "Tab Bar", typeof(TabBarAnimation));
        manager.NotificationManager = Child<NotificationManager>(root.transform, "Notifications", typeof(NotificationManager));
        manager.tutorialCheck = Child<MainMenuShouldShowTutorial>(root.transform, "Tutorial Check", typeof(MainMenuShouldShowTutorial));

        UIRoundSelection rounds = Panel<UIRoundSelection>(manager, MainMenuPanelID.ROUND_SELECTION);
        rounds.characterSprites = new Sprite[Areas.Length];
        rounds.roundPrefab = MenuFixtures.Prefab("Round Card", typeof(UIRoundCard), typeof(UIRoundCompleteBanner), typeof(PanelButton)).GetComponent<UIRoundCard>();
        // Every round card opens slot selection with its own transition.
        rounds.roundPrefab.button.PanelToOpen = MainMenuPanelID.SLOT_SELECTION;
        rounds.roundPrefab.button.transitionID = TransitionID.SLOT_SELECTION;

        SlotSelectionPanel slots = Panel<SlotSelectionPanel>(manager, MainMenuPanelID.SLOT_SELECTION, typeof(RandomizeCards), typeof(WeaponMetallicSlotUnlock), typeof(BeastMetallicSlotUnlock), typeof(UIBeastEquip));
        slots.AnimationObjects = new SimpleObjectAnimator[0];
        slots.weaponSlots = new WeaponEquipSlot[3];
        slots.randomizeCardHandler.randomizeCards = new RandomizeCard[3];
        // Each of the three weapon slots gets a randomize card whose prefab sits under that slot.
        for (int i = 0; i < 3; i++)
        {
            slots.weaponSlots[i] = (WeaponEquipSlot)MenuFixtures.Add(Child(slots.transform, "Slot " + i), typeof(WeaponEquipSlot));
            slots.randomizeCardHandler.randomizeCards[i] = new RandomizeCard();
            slots.randomizeCardHandler.randomizeCards[i].prefab = Child(slots.weaponSlots[i].transform, "Randomize Card");
        }

        UISettingsPanel settings = Panel<UISettingsPanel>(manager, MainMenuPanelID.SETTINGS, typeof(SettingsFacebookButton));
        settings.AnimationObjects = new SimpleObjectAnimator[0];
        Panel<SupportPanelContent>(manager, MainMenuPanelID.SUPPORT);
        UICredits credits = Panel<UICredits>(manager, MainMenuPanelID.CREDITS);
        credits.scrollSpeed = 100f;

        // The test's additions are made while the root is still inactive, so they wake together
        // with the scene.
        if (Building != null)
        {
            Building(manager);
        }
        // Activating the root runs Awake on every part with its fields already set.
        root.SetActive(true);
    }

    // A card prefab that flies its reward to the wallet.
    public static T Card<T>() where T : Component
    {
        GameObject prefab = MenuFixtures.Prefab(typeof(T).Name, typeof(T));
        MenuFixtures.Add(prefab, typeof(AwardAnimation));
        return prefab.GetComponent<T>();
    }

    // A main menu panel under the navigation, inactive as the scene holds it; its fields are set by the caller
    // before the scene comes alive.
    public static T Panel<T>(MainMenuManager manager, MainMenuPanelID id, params Type[] parts) where T : MainMenuPanel
    {
        GameObject go = Child(manager.PanelNagivation.transform, id + " Panel");
        // Deactivating before the components are added delays their Awake until the panel is
        // opened.
        go.SetActive(false);
        T panel = (T)MenuFixtures.Add(go, typeof(T), parts);
        panel.ID = id;
        return panel;
    }

    // What a test adds to the main menu scene (panels, posters) before it comes alive.
    public static Action<MainMenuManager> Building;

    // InternetCheck asks google.com synchronously: Online() answers it through a local proxy that always says 200,
    // Offline() points it at a closed port; disposing restores the machine's own network.
    public static IDisposable Online()
    {
        return new Network(true);
    }

    public static IDisposable Offline()
    {
        return new Network(false);
    }

    class Network : IDisposable
    {
        /// <summary>
        /// The proxy in force at construction is the one Dispose restores.
        /// </summary>
        readonly IWebProxy previous = WebRequest.DefaultWebProxy;
        /// <summary>
        /// Port 0 lets the system pick a free loopback port.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        public Network(bool online)
        {
            listener.Start();
            // The chosen port is only known once the listener has started.
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            if (online)
            {
                new Thread(Answer) { IsBackground = true }.Start();
            }
            else
            {
                // Stopping the listener leaves its port closed, so requests through the proxy are
                // refused.
                listener.Stop();
            }
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        void Answer()
        {
            // Content-Length 2 matches the "ok" body. Connection close matches each client being
            // disposed after one reply.
            byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        // The request is read once, up to 4096 bytes, and never parsed; every
                        // request gets the same 200.
                        stream.Read(new byte[4096], 0, 4096);
                        stream.Write(response, 0, response.Length);
                    }
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        public void Dispose()
        {
            // Stopping the listener makes the blocked accept throw, which ends the answering
            // thread.
            listener.Stop();
            WebRequest.DefaultWebProxy = previous;
        }
    }
}
