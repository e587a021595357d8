/*
 * Collects per-round gameplay counters, combo peaks and pickup totals in static state and turns
 * them into analytics events through EventBuilder or AnalyticsManager, along with screen views,
 * purchases, equipment choices and level selections. During a round, gameplay code calls the Count
 * and Log methods to add to the counters. LogGameplayMetrics then sends every stored value and
 * resets the counters for the next round. Many helpers choose a main-menu or gameplay category by
 * comparing LoadingManager.ActiveScene with "Main Menu", and others test scene or screen names
 * with the substring helper FindInName. The illumi total is fed by an event subscription, which is
 * registered on an instance through ListenForIllumiCollection.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
public class AnalyticsHelper : MonoBehaviour, EventListener
{
	/// <summary>
	/// GetGameplayType returns these strings and GetGameOverCategory switches on them.
	/// </summary>
	public const string gp_story			= "story";				//used for story mode rounds both in main menu and in gameplay
    public const string gp_slaugtherhouse	= "slaugtherhouse";		//used for slaugtherhouse mode both in main menu and in gameplay
	public const string gp_battlelab		= "battlelab";			//used for battlelab mode both in main menu and in gameplay
    
    //GP rounds names
	private const string towers_round		= "Tower";//finals rounds
	private const string games_con_round	= "GamesCon";
	private const string labs_round			= "Lab";
	private const string sewers_round		= "Sewers";

    //panel ID - to match the one received from ROUND_PANEL_ENTER event
    private const string labsPanelID = "LABS";
    private const string sewersPanelID = "SEWERS";
    private const string GCPanelID = "GAMES CONVENTION";
    private const string TowerPanelID = "ILLUMINATI TOWER";
    private const string SHPanelID = "SLAUGHTERHOUSE";
    private const string BLPanelID = "BATTLELAB";

	/// <summary>
	/// Serves both as the event data key for the round scene and as the lowercase substring that
	/// marks a scene name as a story round.
	/// </summary>
	private const string round_key = "round";

    #region Bosses missed metrics
	/// <summary>
	/// GameplayMetricsHandler creates this lazily. The values are boxed, so each counter is read by
	/// unboxing to int and written back as a new box.
	/// </summary>
	static Dictionary< string, object >gpMetrics;
	static string gpKey_enemyDamageList = "enemy-list";
    static string gpKey_weaponsUsedList = "weapons-list";
    static string gpKey_BeastReady      = "beast-ready";
    static string gpKey_BeastUsed       = "beast-unleashed";
    static string gpKey_FartAttack      = "fart-attack";
    static string gpKey_FoodPickedUp    = "food-picked-up";
    static string gpKey_HealthLeft      = "health-left";
    /// <summary>
    /// Code outside this class sets this to the enemy just hit. LogEnemyDamage credits the next
    /// damage value to it and then clears it, so each assignment accounts for one damage report.
    /// </summary>
    public static string lastHitEnemyName          = string.Empty;
	
	/// <summary>
	/// Builds the metrics dictionary on first use only. Every accessor calls it first, so any of
	/// them can run before the others without a missing-key failure.
	/// </summary>
	static void GameplayMetricsHandler()
	{
		if (gpMetrics != null)
			return;
		
		gpMetrics = new Dictionary< string, object>();
		// Running damage totals keyed by enemy name.
		gpMetrics.Add( gpKey_enemyDamageList,	new Dictionary<string, int>());
		// Distinct weapon names used in the round, in first-use order.
		gpMetrics.Add( gpKey_weaponsUsedList,	new List<string>());
		gpMetrics.Add( gpKey_BeastReady,		0 );
        gpMetrics.Add( gpKey_BeastUsed,			0 );
        gpMetrics.Add( gpKey_FartAttack,		0 );
        gpMetrics.Add( gpKey_FoodPickedUp,		0 );
        gpMetrics.Add( gpKey_HealthLeft,        100 );
    }

    /// <summary>
    /// Sends one event per damaged enemy and one per distinct weapon. It then sends one event each
    /// for the beast-ready, beast-activated, fart-attack and food counts, the player's current life
    /// and the max combo, and finally zeroes the round counters. The player passed in must be a
    /// Player, because the as-cast otherwise yields null.
    /// </summary>
    public static void LogGameplayMetrics( PlayerBase player )
	{
		GameplayMetricsHandler();
		
		//log data accordingly
		Dictionary<string, int> enemyDamageList = (Dictionary<string, int>)gpMetrics[gpKey_enemyDamageList];
		foreach(KeyValuePair<string,int> entry in enemyDamageList)
		{	
			// Counts are sent as strings under the "currency" key; for example, 12 total damage on
			// one enemy gives currency "12".
			EventBuilder.Build(AdCategories.IS.GAMEPLAY, AdActions.IS.OBROTRA_DAMAGED, AdLabels.IS.ROUND, AdValues.IS.CURRENCY, new Dictionary<string, object> { { "currency", entry.Value.ToString() }, { "enemy-name", entry.Key } });
		}
		
		List<string> weaponList = (List<string>)gpMetrics[gpKey_weaponsUsedList];
		foreach(string entry in weaponList)
		{
			EventBuilder.Build(AdCategories.IS.GAMEPLAY, AdActions.IS.USED_WEAPON, AdLabels.IS.ROUND, AdValues.IS.DEFAULT, new Dictionary<string, object> { { "weapon-name", entry } });
		}
		
        var beastReady = ((int)gpMetrics[gpKey_BeastReady]).ToString();
        EventBuilder.Build(AdCategories.IS.GAMEPLAY, AdActions.IS.BEAST_READY, AdLabels.IS.ROUND, AdValues.IS.CURRENCY, new Dictionary<string, object> { { "currency", beastReady } });

        var beastUsed = ((int)gpMetrics[gpKey_BeastUsed]).ToString();
        EventBuilder.Build(AdCategories.IS.GAMEPLAY, AdActions.IS.BEAST_ACTIVATED, AdLabels.IS.ROUND, AdValues.IS.CURRENCY, new Dictionary<string, object> { { "currency", beastUsed } });

        var fartAttack = ((int)gpMetrics[gpKey_FartAttack]).ToString();
        EventBuilder.Build(AdCategories.IS.GAMEPLAY, AdActions.IS.FART_ATTACK, AdLabels.IS.ROUND, AdValues.IS.CURRENCY, new Dictionary<string, object> { { "currency", fartAttack } });

        var foodPicked = ((int)gpMetrics[gpKey_FoodPickedUp]).ToString();
        EventBuilder.Build(AdCategories.IS.GAMEPLAY, AdActions.IS.FOOD_PICKUP, AdLabels.IS.ROUND, AdValues.IS.CURRENCY, new Dictionary<string, object> { { "currency", foodPicked } });

        // Health is read from the player's LifeValue at call time, not from the stored health
        // entry.
        EventBuilder.Build(AdCategories.IS.GAMEPLAY, AdActions.IS.HEALTH_LEFT, AdLabels.IS.ROUND, AdValues.IS.CURRENCY, new Dictionary<string, object> { { "currency", (player as Player).LifeValue.ToString() } });


        // This also zeroes the combo peak, so combo tracking restarts together with the other
        // round counters.
        LogMaxCombo();



        //reset dict
        gpMetrics[gpKey_enemyDamageList]    = new Dictionary<string, int>();
        gpMetrics[gpKey_weaponsUsedList]    = new List<string>();
        gpMetrics[gpKey_BeastReady]         =  0;
        gpMetrics[gpKey_BeastUsed]          =  0;
        gpMetrics[gpKey_FartAttack]         =  0;
        gpMetrics[gpKey_FoodPickedUp]       =  0;
	}

    /// <summary>
    /// Each counter method unboxes the stored int, increments it and stores it back; for example, a
    /// value of 2 becomes 3.
    /// </summary>
    public static void CountBeastReady()
    {
        GameplayMetricsHandler();
        var tempVal       = (int) gpMetrics[gpKey_BeastReady];
        gpMetrics[gpKey_BeastReady] = ++tempVal;
    }

    public static void CountBeastActive()
    {
        GameplayMetricsHandler();
        var tempVal       = (int) gpMetrics[gpKey_BeastUsed];
        gpMetrics[gpKey_BeastUsed] = ++tempVal;
    }

    public static void CountFartAttack()
    {
        GameplayMetricsHandler();
        var tempVal       = (int) gpMetrics[gpKey_FartAttack];
        gpMetrics[gpKey_FartAttack] = ++tempVal;
    }

    public static void CountFoodCollected()
    {
        GameplayMetricsHandler();
        var tempVal       = (int) gpMetrics[gpKey_FoodPickedUp];
        gpMetrics[gpKey_FoodPickedUp] = ++tempVal;
    }
    
    /// <summary>
    /// Adds damage to the running total for lastHitEnemyName; for example, hits of 5 and then 3 on
    /// the same enemy leave 8. Nothing is recorded when no name is set or the name is "NONE".
    /// </summary>
    public static void LogEnemyDamage(int damage)
    {
		if (lastHitEnemyName == string.Empty || lastHitEnemyName == "NONE")
		{
			return;
		}
		
        GameplayMetricsHandler();
		var dict       = (Dictionary<string, int>)gpMetrics[gpKey_enemyDamageList];
		
		if (dict.ContainsKey(lastHitEnemyName))
		{	
			dict[lastHitEnemyName] += damage;
		}
		else
		{
			dict.Add(lastHitEnemyName, damage);
		}
		
		gpMetrics[gpKey_enemyDamageList] = dict;
		// Clearing the name means a later damage call without a new hit is ignored.
		lastHitEnemyName = string.Empty;
    }
	
	/// <summary>
	/// Keeps each weapon name only once: a linear scan returns early on a match, so repeated hits
	/// with the same weapon add nothing.
	/// </summary>
	public static void LogWeaponHit(string weaponName)
	{
		GameplayMetricsHandler();
        var list       = (List<string>)gpMetrics[gpKey_weaponsUsedList];
		
		foreach(string entry in list)
		{
			if (entry == weaponName)
				return;
		}
		
		list.Add(weaponName);
		gpMetrics[gpKey_weaponsUsedList] = list;
	}
#endregion
	
#region Combo Logic
    /// <summary>
    /// Highest combo reached since the last LogMaxCombo.
    /// </summary>
    static int _maxCombo;

	/// <summary>
	/// The setter only ever raises the value: setting 5 then 3 leaves 5. Callers can therefore
	/// assign every combo length and still keep the peak.
	/// </summary>
	public static int maxCombo
    {
        get
        {
            return _maxCombo;
        }
        set 
        {
            _maxCombo = (value > _maxCombo) ? value : _maxCombo;
        }
    }

    /// <summary>
    /// Sends the peak and then resets the backing field directly, because the setter would refuse
    /// to lower it to 0.
    /// </summary>
    public static void LogMaxCombo()
    {
        EventBuilder.Build(AdCategories.IS.GAMEPLAY, AdActions.IS.HIGH_COMBO, AdLabels.IS.ROUND, AdValues.IS.CURRENCY, new Dictionary<string, object> { { "currency", maxCombo.ToString() } });

        _maxCombo = 0;
    }
#endregion

#region Tutorial Logic
	/// <summary>
	/// Logs a tutorial screen only the first time it is seen. HasTrackedKey returns a nullable
	/// result, and only an explicit false triggers the log, after which the key is saved as
	/// tracked. A null result also skips logging.
	/// </summary>
	public static void LogTutorialScreen(string screen)
	{  
		//since page event is scene related and has unique events, and the tutorial is done only once throughout the whole game,  
		// it's been decided to handle it through the tutorial manager
		string _screenName = screen.ToLower();

        bool? isTracked = PrefabMonoSingleton<GameManager>.Instance.tutorialLoader.HasTrackedKey(_screenName);
        
		if (isTracked != null && isTracked == false)
		{
			AnalyticsManager.logScreen
            (_screenName);
			
			PrefabMonoSingleton<GameManager>.Instance.tutorialLoader.SaveTutorialTracking(_screenName, true);
		}
	}
#endregion

#region UI Screen Logs
    /// <summary>
    /// Normalises a popup or panel object name by removing spaces, lowercasing and stripping
    /// "(clone)"; for example, "Settings Panel(Clone)" becomes "settingspanel". It then maps the
    /// name to a screen. Unlisted names stay UNTRACKED and send nothing.
    /// </summary>
    public static void LogUIScreen(string popupName)
	{
        string formattedName = popupName.Replace(" ", string.Empty).ToLower().Replace("(clone)",string.Empty);
        ScreenNames.IS screen = ScreenNames.IS.UNTRACKED;

        switch (formattedName)
        {
            case "gemstab":
                screen = ScreenNames.IS.GEMS_TAB_MM;
            break;

            case "weaponstab":
                screen = ScreenNames.IS.WEAPONS_TAB_MM;
            break;

            case "fighttab":
                screen = ScreenNames.IS.FIGHT_TAB_MM;
            break;

            case "challengestabhandler":
                screen = ScreenNames.IS.DAILY_TAB_MM;
            break;

            case "facebookpopup":
                screen = ScreenNames.IS.FB_LOGIN_POPUP;
            break;

            case "buychickenpopup":
                screen = ScreenNames.IS.CHICKEN_BUY_POPUP;
            break;

            case "interneterrorpopup":
                screen = ScreenNames.IS.NO_INTERNET_POPUP;
            break;

            case "notenoughgemspopup":
                screen = ScreenNames.IS.NOT_ENOUGH_GEMS_POPUP;
            break;

            case "weaponboxpopup":
                screen = ScreenNames.IS.NOT_ENOUGH_ILLUMI_POPUP;
            break;

            case "unlockthisbypopup":
                screen = ScreenNames.IS.UNLOCK_EXPLAIN_POPUP;
            break;

            case "settingspanel":
                // Panels that appear in both scenes choose the main-menu or gameplay screen from
                // the active scene name.
                screen = LoadingManager.ActiveScene == "Main Menu" ?
                ScreenNames.IS.SETTINGS_MM :
                ScreenNames.IS.SETTINGS_GP;
            break;

            case "supportpanel":
                screen = ScreenNames.IS.SUPPORT_MM;
            break;

            case "weaponselectionpanel":
                screen = LoadingManager.ActiveScene == "Main Menu" ?
                    ScreenNames.IS.WEAPON_SELECT_MM :
                    ScreenNames.IS.WEAPON_SELECT_GP;
            break;

            case "slotselectionpanel":
                screen = LoadingManager.ActiveScene == "Main Menu" ?
                    ScreenNames.IS.WEAPON_EQUIP_MM :
                    ScreenNames.IS.WEAPON_EQUIP_GP;
            break;

            case "pausepanel":
                screen = ScreenNames.IS.PAUSE_GP;
            break;

            case "levelcompletedpanel":
                screen = ScreenNames.IS.COMPLETE_STORY_GP;
            break;

            case "leaderboardpanel":
                screen = ScreenNames.IS.SCORE_STORY_GP;
            break;

            case "dailydealpanel":
                screen = ScreenNames.IS.DAILY_DEAL_MM;
            break;

            case "weaponcollectionpanel":
                screen = ScreenNames.IS.WEAPONS_COLLECTION_MM;
            break;

            case "megadealspanel":
                screen = ScreenNames.IS.OFFERS_MM;
            break;

            case "weaponsshoppanel":
                screen = ScreenNames.IS.WEAPONS_SHOP_MM;
            break;

            case "gameoverpanel":
                screen = ScreenNames.IS.GAME_OVER_STORY_GP;
            break;

            case "retrypopup":
                screen = ScreenNames.IS.CONTINUE_POPUP;
            break;

            case "weaponboxpanel":
                screen = ScreenNames.IS.WEAPON_BOX_MM;
            break;

            // Maps to the same screen as weaponcollectionpanel.
            case "weaponcollectionstamppanel":
                screen = ScreenNames.IS.WEAPONS_COLLECTION_MM;
            break;

            case "creditspanel":
                screen = ScreenNames.IS.CREDITS_MM;
            break;

            case "beastsequippanel":
                screen = LoadingManager.ActiveScene == "Main Menu" ?
                    ScreenNames.IS.BEAST_EQUIP_MM :
                    ScreenNames.IS.BEAST_EQUIP_GP;
            break;

            case "missionspanel":
                screen = LoadingManager.ActiveScene == "Main Menu" ?
                    ScreenNames.IS.MISSIONS_MM :
                    ScreenNames.IS.MISSIONS_GP;
            break;
        }

        if(screen != ScreenNames.IS.UNTRACKED)
            EventBuilder.Build(screen);
    }
	
	/// <summary>
	/// Re-sends the previous screen after going back, but only if its lowercased enum name contains
	/// "tab_mm", such as GEMS_TAB_MM becoming "gems_tab_mm".
	/// </summary>
	public static void LogBackButtonScreen()
	{
		string tab_mm = "tab_mm";
        ScreenNames.IS last     = ScreenNames.lastScreen;
        string last_lowercase   = last.ToString().ToLower();

		if(FindInName(last_lowercase, tab_mm))
			EventBuilder.Build(last);
	}
#endregion

#region Shop
	public static ScreenNames.IS GetChickenPopupScreen()
	{
		return LoadingManager.ActiveScene == "Main Menu" ?
			ScreenNames.IS.WEP_SLOT_UNLOCK_MM :
			ScreenNames.IS.WEP_SLOT_UNLOCK_GP;
	}

    public static AdCategories.IS GetMissionType()
    {
        return LoadingManager.ActiveScene == "Main Menu" ?
            AdCategories.IS.MISSIONS_MM :
            AdCategories.IS.MISSIONS_GP;
    }

    /// <summary>
    /// Holds the category of the last gem purchase click. It changes only when the current screen
    /// is one of the three gem screens checked below.
    /// </summary>
    public static AdCategories.IS PurchaseCategory = AdCategories.IS.NONE;
    /// <summary>
    /// Logs the pack number from GetIDNumber under a category chosen from the current screen; any
    /// other screen logs nothing. Only the gameplay gem screen adds the round label and default
    /// value.
    /// </summary>
    public static void GemPurchaseClick(HCShopItemConfigData data)
	{
        string ID = GetIDNumber(data.ID.ToString());

        if (ScreenNames.currentScreen == ScreenNames.IS.GEMS_TAB_MM)
        {
            PurchaseCategory = AdCategories.IS.GEMS_TAB_MM;
            EventBuilder.Build(PurchaseCategory, AdActions.IS.GEM_PURCHASE, new Dictionary<string, object> { { "pack-id", ID } });
        }
        else if (ScreenNames.currentScreen == ScreenNames.IS.GEMS_MM)
        {
            PurchaseCategory = AdCategories.IS.GEMS_MM;
            EventBuilder.Build(PurchaseCategory, AdActions.IS.GEM_PURCHASE, new Dictionary<string, object> { { "pack-id", ID } });
        }
        else if (ScreenNames.currentScreen == ScreenNames.IS.GEMS_GP)
        {
            PurchaseCategory = AdCategories.IS.GEMS_GP;
            EventBuilder.Build(PurchaseCategory, AdActions.IS.GEM_PURCHASE, AdLabels.IS.ROUND, AdValues.IS.DEFAULT, new Dictionary<string, object> { { "pack-id", ID } });
        }
	}

    public static AdCategories.IS FacebookLoginCategory = AdCategories.IS.NONE;

    /// <summary>
    /// Maps four main-menu panels to actions and leaves DEFAULT for others. The event is sent only
    /// when the current screen's name is also an AdCategories member.
    /// </summary>
    public static void LogPanelEvent(MainMenuPanelID panel, bool isLocked = false)
    {
        AdActions.IS action = AdActions.IS.DEFAULT;
        switch (panel)
        {
            case MainMenuPanelID.WEAPON_SHOP: { action = AdActions.IS.WEAPONS_SHOP; } break;
            case MainMenuPanelID.DAILY_DEAL: { action = AdActions.IS.DAIL_DEAL; } break;
            case MainMenuPanelID.WEAPON_COLLECTION: { action = AdActions.IS.WEAPONS_COLLECTION; } break;
            case MainMenuPanelID.MEGA_DEALS: { action = AdActions.IS.OFFERS; } break;
        }
        var cat = ScreenCategory();
        if(cat != AdCategories.IS.NONE)
            EventBuilder.Build(cat, action);
    }

    /// <summary>
    /// Converts the current screen to the category with the same enum member name. Enum.Parse
    /// throws when no such member exists, and that exception is caught and turned into NONE.
    /// </summary>
    public static AdCategories.IS ScreenCategory()
    {
        object cat;
        try
        {
            cat = Enum.Parse(typeof(AdCategories.IS), ScreenNames.currentScreen.ToString());
        }
        catch (Exception)
        {
            return AdCategories.IS.NONE;
        }

        return cat != null ? (AdCategories.IS)cat : AdCategories.IS.NONE;
    }
#endregion 

#region Battle
	/// <summary>
	/// Sends the chosen round, whether a beast is equipped (1 or 0), the beast name or "empty", and
	/// the count of filled weapon slots. Each event is tagged with sceneToLoad under the round key.
	/// </summary>
	public static void LogWeaponEquipAnalyticsEvents(List<string>Weapons, string sceneToLoad = null )
	{
        // Outside the main menu, the gameplay category is used only when the active scene equals
        // the previous one; otherwise the main-menu category applies.
        AdCategories.IS cat = LoadingManager.ActiveScene == "Main Menu" ? AdCategories.IS.WEAPON_SELECT_MM : (LoadingManager.ActiveScene == LoadingManager.PreviousScene ? AdCategories.IS.WEAPON_SELECT_GP : AdCategories.IS.WEAPON_SELECT_MM);
		EventBuilder.Build(cat, AdActions.IS.GAMEPLAY_FIGHT, AdLabels.IS.ROUND, AdValues.IS.DEFAULT, new Dictionary<string, object> { { round_key, sceneToLoad } });
        // An empty EquipedBeast string means no beast, which gives currency "0".
        EventBuilder.Build(cat, AdActions.IS.FIGHT_BEAST_AMOUNT, AdLabels.IS.ROUND, AdValues.IS.CURRENCY, new Dictionary<string, object> { { "currency", PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameData.EquipedBeast != string.Empty ? "1" : "0" }, { round_key, sceneToLoad } });
        EventBuilder.Build(cat, AdActions.IS.SLOT4, AdLabels.IS.ROUND, AdValues.IS.DEFAULT, new Dictionary<string, object> { { "beast-name", PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameData.EquipedBeast != string.Empty ? PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameData.EquipedBeast : "empty" }, { round_key, sceneToLoad } });
        EventBuilder.Build(cat, AdActions.IS.FIGHT_WEAPON_AMOUNT, AdLabels.IS.ROUND, AdValues.IS.CURRENCY, new Dictionary<string, object> { { "currency", GetEquippedWeaponsCount(Weapons, sceneToLoad).ToString() }, { round_key, sceneToLoad } });
    }

	/// <summary>
	/// Logs one FIGHT_SLOT event per slot with 1-based numbering and writes "empty" for null
	/// entries. It returns how many slots are filled; for example, [A, null, B] logs slots 1 to 3
	/// and returns 2. Its category depends only on whether the active scene is the main menu.
	/// </summary>
	private static int GetEquippedWeaponsCount(List<string>Weapons, string sceneToLoad)
	{
		AdCategories.IS cat = LoadingManager.ActiveScene == "Main Menu" ?
			AdCategories.IS.WEAPON_SELECT_MM :
			AdCategories.IS.WEAPON_SELECT_GP;

		int count = 0;
		for (int i = 0; i < Weapons.Count; i++)
		{
			if(Weapons[i] != null)
			{
				count++;
				EventBuilder.Build(cat, AdActions.IS.FIGHT_SLOT, AdLabels.IS.ROUND, AdValues.IS.DEFAULT, new Dictionary<string, object> { { "weapon-name", Weapons[i] }, { "selected-slot", (i+1).ToString() }, { round_key, sceneToLoad } });
			}
			else
			{
				EventBuilder.Build(cat, AdActions.IS.FIGHT_SLOT, AdLabels.IS.ROUND, AdValues.IS.DEFAULT, new Dictionary<string, object> { { "weapon-name", "empty" }, { "selected-slot", (i+1).ToString() }, { round_key, sceneToLoad } });
			}
		}

		return count;
	}
#endregion

#region Rounds
	/// <summary>
	/// Picks the gem shop screen. The current screen name decides first: containing "_mm" gives
	/// GEMS_MM and containing "_gp" gives GEMS_GP, so WEAPONS_TAB_MM gives GEMS_MM. Next, a main
	/// menu scene gives GEMS_MM and a scene containing "round" in lowercase gives GEMS_GP. Anything
	/// else is UNTRACKED.
	/// </summary>
	public static ScreenNames.IS GetOverlayShopScreen()
	{
		string currentName = ScreenNames.currentScreen.ToString().ToLower();
		
		string mainMenuSuffix = "_mm";
        string gameplaySuffix = "_gp";//Used for scenes that has _gp in their name

		if(FindInName(currentName, mainMenuSuffix))
			return ScreenNames.IS.GEMS_MM;
		
		if(FindInName(currentName, gameplaySuffix))
			return ScreenNames.IS.GEMS_GP;
        
		if (LoadingManager.ActiveScene == "Main Menu")
			return ScreenNames.IS.GEMS_MM;

		if (LoadingManager.ActiveScene.ToLower().IndexOf(round_key) != -1)
			return ScreenNames.IS.GEMS_GP;
		
		return ScreenNames.IS.UNTRACKED;
	}

	/// <summary>
	/// Matches case-sensitive round substrings in order, so a name containing both "Lab" and
	/// "Tower" resolves to labs. No match gives UNTRACKED.
	/// </summary>
	public static ScreenNames.IS GetRoundSelectScreen(string roundSceneName)
	{
		if	   (FindInName(roundSceneName, labs_round))		return ScreenNames.IS.ROUND_SELECT_LABS_MM;
		else if(FindInName(roundSceneName, sewers_round))	return ScreenNames.IS.ROUND_SELECT_SEWERS_MM;
		else if(FindInName(roundSceneName, games_con_round))return ScreenNames.IS.ROUND_SELECT_GAMES_CON_MM;
		else if(FindInName(roundSceneName, towers_round))	return ScreenNames.IS.ROUND_SELECT_TOWER_MM;
		
		return ScreenNames.IS.UNTRACKED;
	}
#endregion

#region Pickups
    /// <summary>
    /// Illumi gathered during gameplay since the last log or reset, added up by OnIllumiCollected.
    /// </summary>
    static int illumiesCount;
	/// <summary>
	/// Sends the total under the given category and zeroes it so the next period starts from
	/// nothing.
	/// </summary>
	public static void LogIllumiesCollected(AdCategories.IS cat)
    {
		EventBuilder.Build(cat, AdActions.IS.ENEMY_KILL_SOFT_EARN , AdLabels.IS.SOFT_SOURCE , AdValues.IS.CURRENCY , new Dictionary<string, object> { { "currency", illumiesCount.ToString() } });
		illumiesCount = 0; 
    }

    public static void ResetIllumiCounter()
    {
        illumiesCount = 0;
    }

    /// <summary>
    /// Counting happens only after this is called on an instance; until then the static counter
    /// stays at zero.
    /// </summary>
    public void ListenForIllumiCollection()
	{
		Eve.Listen<E_PlayerCollectedIllumi>(OnIllumiCollected,this);
	}

    void OnIllumiCollected(BaseEvent be)
    {
		// The cast relies on this handler being registered only for E_PlayerCollectedIllumi.
		E_PlayerCollectedIllumi e = (E_PlayerCollectedIllumi)be;
		
		if(HasCollectedFromGP())
        	illumiesCount += e.IllumiAmount;
    }

    /// <summary>
    /// Returns true for the three named modes by exact scene name, or for any scene whose
    /// lowercased name contains "round". Pickups anywhere else, such as the main menu, are not
    /// counted.
    /// </summary>
    bool HasCollectedFromGP()
    {
        if(LoadingManager.ActiveScene == "Battlelab" 
            || LoadingManager.ActiveScene == "SlaughterHouse"
            || LoadingManager.ActiveScene == "Challenges"
            || FindInName(LoadingManager.ActiveScene.ToLower(), round_key))
            return true;

        return false;
    }

#endregion 

#region Settings

	public static AdCategories.IS GetFlopContolCategory()
	{
		return LoadingManager.ActiveScene == "Main Menu" ?
			AdCategories.IS.SETTINGS_MM :
			AdCategories.IS.SETTINGS_GP;
	}

#endregion

#region WALLET

    /// <summary>
    /// Bypasses EventBuilder and passes the lowercased current screen name directly as the category
    /// string, with the actions, labels and values resolved to strings through GetValue.
    /// </summary>
    public static void LogEnergyWalletOpen()
	{
		AnalyticsManager.logEvent(ScreenNames.currentScreen.ToString().ToLower(), AdActions.GetValue(AdActions.IS.CHICKEN_PLUS) , AdLabels.GetValue(AdLabels.IS.ROUND) , AdValues.GetValue(AdValues.IS.DEFAULT) );
	}
	
	public static void LogCurrencyWalletOpen()
	{
		AnalyticsManager.logEvent(ScreenNames.currentScreen.ToString().ToLower(), AdActions.GetValue(AdActions.IS.GEMS_PLUS), AdLabels.GetValue(AdLabels.IS.ROUND) , AdValues.GetValue(AdValues.IS.DEFAULT) );
	}

#endregion

#region Inventory

    /// <summary>
    /// Maps a rarity to its spend action; any other rarity value gives DEFAULT.
    /// </summary>
    public static AdActions.IS GetPurchaseWeaponRarity(Rarety weaponRarity)
    {
        switch (weaponRarity)
        {
            case Rarety.COMMON:    return AdActions.IS.COMMON_SPEND;
            case Rarety.RARE:      return AdActions.IS.RARE_SPEND;
            case Rarety.LEGENDARY: return AdActions.IS.LEGENDARY_SPEND;
        }

        return AdActions.IS.DEFAULT;
    }

	/// <summary>
	/// When locked, five panels have a locked action. A locked labs panel has no such case and
	/// falls through to the unlocked LABS action. Unknown IDs give DEFAULT whether locked or not.
	/// </summary>
	public static AdActions.IS GetLockedOrUnlockedLevel(bool locked, string levelID)
	{
		if(locked)
		{
			switch(levelID)
			{
				case sewersPanelID:							return AdActions.IS.SEWERS_LOCKED;
				case GCPanelID:								return AdActions.IS.GAME_CON_LOCKED;
				case SHPanelID:								return AdActions.IS.SLAUGHTERHOUSE_LOCKED;
				case BLPanelID:								return AdActions.IS.BATTLELAB_LOCKED;
				case TowerPanelID:							return AdActions.IS.TOWER_LOCKED;
			}
		}

		switch(levelID)
		{
			case labsPanelID:							return AdActions.IS.LABS;
			case sewersPanelID:							return AdActions.IS.SEWERS;
			case GCPanelID:								return AdActions.IS.GAME_CON;
			case SHPanelID:								return AdActions.IS.SLAUGHTERHOUSE;
			case BLPanelID:								return AdActions.IS.BATTLELAB;
			case TowerPanelID:							return AdActions.IS.TOWER;
			default:									return AdActions.IS.DEFAULT;
		}
	}

#endregion

#region GameOver
	/// <summary>
	/// Only story gameplay has a game-over category; every other type, including an empty one,
	/// gives NONE.
	/// </summary>
	public static AdCategories.IS GetGameOverCategory()
	{
		string gameType = GetGameplayType();
		switch(gameType)
		{
			case gp_story:				return AdCategories.IS.GAME_OVER_STORY_GP;
			
			default:					return AdCategories.IS.NONE;
			
		}
	}

	/// <summary>
	/// Uses the same order and substrings as GetRoundSelectScreen but returns categories, with NONE
	/// on no match.
	/// </summary>
	public static AdCategories.IS GetRoundSelectCategory(string roundSceneName)
	{
		if	   (FindInName(roundSceneName, labs_round))		return AdCategories.IS.ROUND_SELECT_LABS_MM;
		else if(FindInName(roundSceneName, sewers_round))	return AdCategories.IS.ROUND_SELECT_SEWERS_MM;
		else if(FindInName(roundSceneName, games_con_round))return AdCategories.IS.ROUND_SELECT_GAMES_CON_MM;
		else if(FindInName(roundSceneName, towers_round))	return AdCategories.IS.ROUND_SELECT_TOWER_MM;
		
		return AdCategories.IS.NONE;
	}
#endregion

    public static void WeaponSelect(AdActions.IS action)
    {
        if (LoadingManager.ActiveScene == "Main Menu")
            EventBuilder.Build(AdCategories.IS.WEAPON_EQUIP_MM, action);
        else
            EventBuilder.Build(AdCategories.IS.WEAPON_EQUIP_GP, action);
    }

    /// <summary>
    /// The label defaults to the AdLabels member with numeric value 0.
    /// </summary>
    public static void WeaponEquip(AdActions.IS action, AdLabels.IS label = 0, Dictionary<string, object> data = null)
    {
        if (LoadingManager.ActiveScene == "Main Menu")
            EventBuilder.Build(AdCategories.IS.WEAPON_EQUIP_MM, action, label, AdValues.IS.DEFAULT, data);
        else
            EventBuilder.Build(AdCategories.IS.WEAPON_EQUIP_GP, action, label, AdValues.IS.DEFAULT, data);
    }

    /// <summary>
    /// When data is given, the passed action is ignored and a slot-spend event with the hard-sink
    /// label and currency value is sent instead. Without data, only the given action is sent.
    /// </summary>
    public static void WeaponSlotUnlock(AdActions.IS action, Dictionary<string, object> data = null)
    {
        if (data != null)
        {
            if (LoadingManager.ActiveScene == "Main Menu")
                EventBuilder.Build(AdCategories.IS.WEP_SLOT_UNLOCK_MM, AdActions.IS.WEAPON_SLOT_SPEND, AdLabels.IS.HARD_SINK, AdValues.IS.CURRENCY, data);
            else
                EventBuilder.Build(AdCategories.IS.WEP_SLOT_UNLOCK_GP, AdActions.IS.WEAPON_SLOT_SPEND, AdLabels.IS.HARD_SINK, AdValues.IS.CURRENCY, data);

            return;
        }

        if (LoadingManager.ActiveScene == "Main Menu")
            EventBuilder.Build(AdCategories.IS.WEP_SLOT_UNLOCK_MM, action);
        else
            EventBuilder.Build(AdCategories.IS.WEP_SLOT_UNLOCK_GP, action);
    }

    public static void BeastEquip(Dictionary<string, object> data)
    {
        if (LoadingManager.ActiveScene == "Main Menu")
            EventBuilder.Build(AdCategories.IS.BEAST_EQUIP_MM, AdActions.IS.BEAST_EQUIP, data);
        else
            EventBuilder.Build(AdCategories.IS.BEAST_EQUIP_GP, AdActions.IS.BEAST_EQUIP, data);
    }

	/// <summary>
	/// Exact scene-name checks run first. Otherwise a lowercased scene name containing "round"
	/// counts as story, and anything else gives an empty string.
	/// </summary>
	public static string GetGameplayType()
	{
		if(LoadingManager.ActiveScene == "Battlelab")
			return gp_battlelab;
		else if(LoadingManager.ActiveScene == "SlaughterHouse")
			return gp_battlelab;
		else if(FindInName(LoadingManager.ActiveScene.ToLower(), round_key))
			return gp_story;
		
		return string.Empty;
	}

	/// <summary>
	/// Turns a round scene name into an overall round number. The last digit is the round within
	/// its area, with 0 meaning 10, plus 10 for sewers, 20 for names containing "game" and 30 for
	/// tower. For example, "Sewers_Round3" gives 13, "GamesCon_Round2" gives 22 and "Tower_Round0"
	/// gives 40. Names without "round" give 1, and a name containing "round" must end in a digit or
	/// int.Parse throws.
	/// </summary>
	public static int GetRoundNumber(string name)
	{
        int result = 1;

        string round            = "round";
        string sewers           = "sewers";
        string games            = "game";
        string towers           = "tower";
        int inscrementIndex     = 10;
        int zeroValue           = 0;
        
        name = name.ToLower();
        
        if(FindInName(name, round))
        {
            char lastNumber  = name[name.Length - 1];
            int num          = int.Parse(lastNumber.ToString());
            result           = (num == zeroValue) ? inscrementIndex : num;
            
            if(FindInName(name, sewers))
                result += inscrementIndex;
            
            else if(FindInName(name, games))
                result += inscrementIndex*2;
            
            else if(FindInName(name, towers))
                result += inscrementIndex*3;
        }
        
        return result;
	}
	

	/// <summary>
	/// Case-sensitive substring test; callers lowercase the name first where case must not matter.
	/// </summary>
	public static bool FindInName(string name, string query)
	{
        if (name.IndexOf(query) != -1)
            return true;

		return false;
	}

	/// <summary>
	/// Returns the last character of ID when it is a digit, so "Pack_3" gives "3"; otherwise it
	/// returns "_starter". ID must not be empty.
	/// </summary>
	public static string GetIDNumber(string ID)
	{
		string defaultID = "_starter";
        string lastChar = ID[ID.Length - 1].ToString();
       
        int id;
        if (!int.TryParse(lastChar, out id))
        {
            return defaultID;
        }

        return lastChar;
	}
}
