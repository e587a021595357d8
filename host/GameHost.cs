/*
 * Boots the game's first scene on this machine. Start sets the engine's data path, points the
 * AmazonManager config URL and the web proxy at local targets, registers BuildTitleScene for the
 * title scene and two prefabs under the resource paths the game loads, then loads the title scene.
 * BuildTitleScene creates the camera, a GameManager object with its managers wired in, and a
 * canvas holding TitleSceneManager with its loading bar, intro and title panel. It builds both
 * objects inactive, so no component wakes before its fields are set. TitleScreenReady is the test
 * the start polls, and it turns true once the panel built here becomes active.
 */
using System;
using System.IO;
using System.Net;
using UnityEngine;
using UnityEngine.UI;

// The host's part for the first scene, shared by the start and the tests: it points the game's settings
// at this machine, registers the scenes and the prefabs the boot path asks for, and builds the title scene.
public static class GameHost
{
    public const string TitleSceneName = "Title";

    public static TitleSceneManager Title { get; private set; }

    public static void Start(string persistentDataPath)
    {
        EngineHost.Reset();
        EngineHost.PersistentDataPath = persistentDataPath;
        AmazonManager.platFormURL = new Uri(Path.Combine(AppContext.BaseDirectory, "Amazon", "argo-config.json")).AbsoluteUri;
        // No network here: the game's internet check asks a closed port of this machine instead of the web.
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
        EngineHost.RegisterScene(TitleSceneName, BuildTitleScene);
        EngineHost.RegisterResource("Prefabs/EnergySystem", EngineHost.CreatePrefab("EnergySystem", typeof(EnergySystemManager), typeof(EnergySystemLocalNotifcations)));
        EngineHost.RegisterResource("PlatformsSystem", EngineHost.CreatePrefab("PlatformsSystem", typeof(PlatformsSystem), typeof(PlatformLeaderboards), typeof(PlatformAchievements)));
        // LoadScene comes last, so both resources are registered before the title scene is loaded.
        EngineHost.LoadScene(TitleSceneName);
    }

    public static bool TitleScreenReady()
    {
        // Title is null until BuildTitleScene has run, and the panel is built inactive. This
        // therefore stays false until the game activates the panel and every parent of it is
        // active too.
        return Title != null && Title.panel.gameObject.activeInHierarchy;
    }

    // A child is parented before its components are added, so that it wakes up with its parent.
    static GameObject Child(Transform parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    static void BuildTitleScene()
    {
        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";

        GameObject managers = new GameObject("GameManager");
        // The object is built inactive so the components added below get no Awake or OnEnable
        // until their fields are wired. Unity holds both back for an inactive object.
        managers.SetActive(false);
        GameManager gameManager = managers.AddComponent<GameManager>();
        gameManager.soundManager = managers.AddComponent<SoundManager>();
        gameManager.amazonManager = managers.AddComponent<AmazonManager>();
        gameManager.facebook = managers.AddComponent<FacebookManager>();
        gameManager.views = managers.AddComponent<ViewManager>();
        gameManager.views.panelManager = managers.AddComponent<PanelManager>();
        gameManager.views.popUpManager = managers.AddComponent<PopUpManager>();

        GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
        // The canvas is inactive for the same reason, so all of TitleSceneManager's fields are set
        // before it wakes.
        canvas.SetActive(false);
        TitleSceneManager title = canvas.AddComponent<TitleSceneManager>();
        title.loadingBar = Child(canvas.transform, "Loading", typeof(InitializationLoading)).GetComponent<InitializationLoading>();
        title.loadingBar.fillBar = Child(title.loadingBar.transform, "Fill", typeof(Image)).GetComponent<Image>();
        GameObject intro = Child(canvas.transform, "Intro", typeof(Animator), typeof(UITitleScreenAnimator));
        title.introAnimation = intro.GetComponent<UITitleScreenAnimator>();
        // Asks EngineHost for an event at 2 seconds on the intro Animator's "Play" that calls
        // IntroAnimationFinished.
        EngineHost.AddAnimationEvent(intro.GetComponent<Animator>(), "Play", 2f, "IntroAnimationFinished");
        title.panel = BuildTitlePanel(canvas.transform, gameManager);
        Title = title;

        // The canvas with TitleSceneManager is activated before the GameManager object. The
        // title's components therefore wake first, and Title is already set when the managers
        // wake.
        canvas.SetActive(true);
        managers.SetActive(true);
    }

    static UITitleScreenPanel BuildTitlePanel(Transform parent, GameManager gameManager)
    {
        GameObject go = Child(parent, "Title Screen Panel");
        go.SetActive(false);
        UITitleScreenPanel panel = go.AddComponent<UITitleScreenPanel>();
        panel.googleButton = Child(go.transform, "Google", typeof(Image), typeof(Button)).GetComponent<Button>();
        panel.gameCenterButton = Child(go.transform, "Game Center", typeof(Image), typeof(Button)).GetComponent<Button>();
        panel.sfxButton = SoundButton(go.transform, "SFX");
        panel.musicButton = SoundButton(go.transform, "Music");
        // These four fields hold the GameObjects themselves, not their Button components.
        panel.googleLeaderboardButton = Child(go.transform, "Leaderboard", typeof(Image), typeof(Button));
        panel.googleAchievementsButton = Child(go.transform, "Achievements", typeof(Image), typeof(Button));
        panel.facebookButton = Child(go.transform, "Facebook", typeof(Image), typeof(Button));
        panel.twitterButton = Child(go.transform, "Twitter", typeof(Image), typeof(Button));
        panel.startButtonAnimator = Child(go.transform, "Start", typeof(Animator)).GetComponent<Animator>();
        panel.titleAnimator = Child(go.transform, "Title", typeof(Animator)).GetComponent<Animator>();

        // The wheel is parented to the canvas, not to the panel, so it is active while the panel
        // is still inactive.
        GameObject wheel = Child(parent, "Daily Bonus", typeof(Animator), typeof(Image), typeof(Button), typeof(DailyBonusWheel));
        DailyBonusWheel dailyBonus = wheel.GetComponent<DailyBonusWheel>();
        dailyBonus.wheel = Child(wheel.transform, "Wheel").transform;
        dailyBonus.rewardImage = Child(wheel.transform, "Reward", typeof(Image)).GetComponent<Image>();
        dailyBonus.spriteHC = Child(wheel.transform, "HC", typeof(Image)).GetComponent<Image>();
        dailyBonus.spriteSC = Child(wheel.transform, "SC", typeof(Image)).GetComponent<Image>();
        dailyBonus.awardAnimator = wheel.AddComponent<AwardAnimation>();
        dailyBonus.manager = gameManager;
        dailyBonus.wingLoopAudio = Child(wheel.transform, "Wing Loop", typeof(AudioSource)).GetComponent<AudioSource>();
        dailyBonus.spinAudio = Child(wheel.transform, "Spin", typeof(AudioSource)).GetComponent<AudioSource>();
        dailyBonus.rewardAudio = Child(wheel.transform, "Reward Audio", typeof(AudioSource)).GetComponent<AudioSource>();
        // A straight line from (0,0) to (1,1), so evaluating it at 0.25 gives 0.25.
        dailyBonus.curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        dailyBonus.realNeck = Child(wheel.transform, "Real Neck");
        dailyBonus.neck = Child(wheel.transform, "Neck");
        dailyBonus.fakeHead = Child(wheel.transform, "Fake Head");
        panel.dailyBonus = dailyBonus;
        return panel;
    }

    // The SFX and Music buttons swap their image's sprite: the pressed sprite while on, the disabled one while muted.
    static Button SoundButton(Transform parent, string name)
    {
        Button button = Child(parent, name, typeof(Image), typeof(Button)).GetComponent<Button>();
        button.targetGraphic = button.GetComponent<Image>();
        // Two separate sprites are created, so the on and muted states can be told apart by
        // reference.
        button.spriteState = new SpriteState { pressedSprite = Sprite.Create(null, new Rect(), Vector2.zero), disabledSprite = Sprite.Create(null, new Rect(), Vector2.zero) };
        // The button starts out showing the pressed sprite, that is, with sound on.
        button.image.sprite = button.spriteState.pressedSprite;
        return button;
    }
}
