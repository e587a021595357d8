/*
 * A persistent singleton that creates the game's loaders and managers on its first Init, which
 * Start calls, and then sets them up in a fixed order. Init first constructs the plain objects and
 * raises OnInitStart. Next it initialises the components that take this manager and starts the
 * location request. Then it raises the static GameManagerReady event, calls the static Init of the
 * platform and other layers, and finally calls bootController.Init. OnBootCompleteWithInternet
 * starts the energy and notification tag setup only when boot completed with internet.
 */
using UnityEngine;

public class GameManager : PrefabMonoSingleton<GameManager>
{
	//Events
	public delegate void GameManagerDelegate ();
	public static event GameManagerDelegate GameManagerReady;
	public System.Action OnInitStart;
	bool isInitialized = false;

    public GameLoader gameLoader;
	public WeaponLoader weaponLoader;
    public LevelLoader levelLoader;
    public TutorialLoader tutorialLoader;
	public BeastsLoader beastsLoader;
	public TipsLoader tipsLoader;
    public MissionLoader missionsLoader;
    public MissionManager missionManager;
    public ChallengeLoader challengesLoader;
	public DialogsLoader dialogsLoader;
    public LeaderboardsLoader leaderboardsLoader;
    public PurchaseController purchaseController;
    public ForceUpdate forceUpdate;
    public GeoLocation geoLocation;
    public WeaponInventory inventory;
    public FacebookWrapper  fbWrapper;
    public PushHandler remoteNotifications;
	public SoundManager soundManager;
	public AmazonManager amazonManager;
	public ViewManager views;
	public FacebookManager facebook;
	public BootManager bootController;
    public AdsManager adsManager;
    
    void Awake()
	{
		// Keeps this object across scene loads so the managers built in Init persist.
		DontDestroyOnLoad(transform.gameObject);
    }

    void Start()
	{
        Init();
    }

	public void Init()
	{
		// The flag is set only at the end of this block. A second Init call from a handler raised
		// inside the block would therefore run the whole block again.
		if(!isInitialized)
		{
            
            gameLoader = new GameLoader();
            weaponLoader = new WeaponLoader();
            levelLoader = new LevelLoader();
            tutorialLoader = new TutorialLoader();
            beastsLoader = new BeastsLoader();
            tipsLoader = new TipsLoader();
            missionsLoader = new MissionLoader();
            challengesLoader = new ChallengeLoader();
			dialogsLoader = new DialogsLoader();
            forceUpdate = new ForceUpdate();
            geoLocation = new GeoLocation();
            missionManager = new MissionManager();
            inventory = new WeaponInventory();
            leaderboardsLoader = new LeaderboardsLoader();
            remoteNotifications = new PushHandler();
            fbWrapper = new FacebookWrapper();
            adsManager = new AdsManager(this);
            purchaseController = new PurchaseController();
            // OnBootCompleteWithInternet is passed as a callback, and it reads bootController
            // itself, so it depends on this field already being assigned.
            bootController = new BootManager(this,
                                             null,
                                             OnBootCompleteWithInternet);

            if(OnInitStart != null)
                OnInitStart();

            // soundManager and views are never created in Init, so they must already be assigned
            // before it runs.
            soundManager.Init(this);
            forceUpdate.Init(this);
            missionManager.Init(this);
            inventory.Init(this);
			views.Init(this);
            geoLocation.RequestGeolocationData(this);

            
			if (GameManagerReady != null)
				GameManagerReady();
			
			PlatformsSystem.Init();
			PlatformsSystem.Login(AdCategories.IS.NONE);
            WeaponPointsSystem.Init();
            AppsFlyerLayer.Init();
            bootController.Init();
            isInitialized = true;
        }
    }

    void OnBootCompleteWithInternet()
    {
        if (bootController.completeWithInternet)
        {
            EnergySystemManager.Init ();
            OneSignalHandler.RegisterInitGameTags ();
        }
    }
}
