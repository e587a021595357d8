/*
 * Holds the game's shared compile-time constants, grouped by topic into classes that carry only
 * const fields: weapon stat ranges, UI panel and popup names, level, boss and enemy names, tag
 * strings, outbound links, user group labels, save names and dialogue IDs. Other code refers to
 * these instead of typing the strings, as HCSystemRenderer and HCShopItemRenderer do with
 * PopUpNames. Because the fields are const, C# copies each value into every call site at compile
 * time, so a changed value only takes effect in code rebuilt against it.
 */
using UnityEngine;

/// <summary>
/// Three min/max pairs, one per weapon stat, each with the min below the max. Speed is the only
/// range that goes below zero, from -33 up to 50, while damage starts at 0 and durability at 7.
/// </summary>
public class WeaponStats
{
	public const float damageMin = 0f;
	public const float damageMax = 43;
	
	public const float speedMin = -33;
	public const float speedMax = 50;

	public const float durabilityMin = 7;
	public const float durabilityMax = 30;
}

/// <summary>
/// UI panel names. The values are text with spaces and mixed case, unlike the identifiers, so use
/// the constant rather than retyping the text. CHALLENGES_PAUSE is a separate panel from
/// CHALLENGES.
/// </summary>
public class PanelNames
{
	public const string GAMEOVER = "Game Over Panel";
	public const string SETTINGS = "Settings Panel";
	public const string WEAPON_EQUIP = "Weapon equip Panel";
	public const string PAUSE = "Pause Panel";
	public const string TITLE_SCREEN = "Title Screen Panel";
	public const string LEVEL_COMPLETED = "Level Completed Panel";
	public const string LEADERBOARD = "LeaderBoard Panel";
	public const string CHALLENGES = "Challenge Panel";
	public const string MISSIONS = "Missions Panel";
	public const string WEAPON_OBTAINED = "Weapon Obtained Panel";
	public const string WEAPON_STAMP = "Weapon Collection Stamp Panel";

	public const string CHALLENGES_PAUSE= "Challenge Pause Panel";
}
	
/// <summary>
/// Popup names passed to PopUpManager.LoadPopUp, as with NOT_ENOUGH_GEMS and INTERNET_ERROR
/// elsewhere in this code. The values follow no single pattern: most end in Popup, some in PopUp
/// and a few in neither, so a name cannot be built from its identifier.
/// </summary>
public class PopUpNames
{
	public const string RETRY = "Retry Popup";
	public const string RATE_US = "Rate us Popup";
	public const string MISSION_COMPLETE = "Mission complete Popup";
	public const string SOFT_LOADER = "Soft loader Popup";
	public const string LOTTERY_READY = "Lottery ready Popup";
    public const string WHATS_NEXT = "Whats next Popup";
    public const string INTERNET_ERROR = "Internet Error Popup";
    public const string CHALLENGE_FAILED = "Challenge Failed Popup";
    public const string CHALLENGE_COMPLETED = "Challenge Completed Popup";
    public const string OUT_OF_ENERGY = "Out Of Energy Popup";
    public const string FACEBOOK = "Facebook Popup";
	public const string WEAPON_BOX = "Weapon Box Popup";
	public const string NOT_ENOUGH_GEMS = "Not Enough Gems Popup";
	public const string DAILY_GEM = "Daily Gem Popup";
	public const string OVERWRITE_DATA = "Overwrite Data PopUp";
	public const string PURCHASE_COMPLETE = "Purchase Succeed Popup";
	public const string PURCHASE_FAILED = "Purchase Failed";
	public const string TO_UNLOCK_THIS = "Unlock This By Popup";
	public const string UNLOCK_SLOT = "Unlock Slot Popup";
	public const string FORCE_UPDATE = "Force Update Popup";
	public const string BUY_ENERGY = "Buy Chicken Popup";
	public const string CHALLENGES_EXPLANATION = "Daily Challenges PopUp";
	public const string ERROR_POPUP = "Error Popup";
	public const string INFO_ENEMY_FIRST_TIME_CHARGE = "Info First time enemy charges Popup";
	public const string INFO_FAST_TRAVEL = "Info Fast travel Popup";
	public const string INFO_WEAPON_SELECTION = "Info Weapon Selection Popup";
	public const string TUTORIAL_DEFEAT_ENEMIES = "Tutorial Defeat enemies Popup";
	public const string TUTORIAL_JOYSTICK_USE = "Tutorial Joystick use Popup";
	public const string TUTORIAL_HEALTH_INFO = "Tutorial Health info Popup";
	public const string TUTORIAL_THIRD_SLOT = "Tutorial Third Slot Popup";
	public const string TUTORIAL_SWAP_WEAPON = "Tutorial Weapon swap Popup";
	public const string TUTORIAL_DURABILITY = "Tutorial Weapon durability Popup";
	public const string TUTORIAL_LEGENDARY = "Tutorial Legendary activation";
}

/// <summary>
/// Upper-case names of the four levels. GameConvention's value is GAMES CONVENTION, with a space
/// and a plural, so it differs from its identifier.
/// </summary>
public class LevelNames
{
	public const string Labs = "LABS";
	public const string Sewers = "SEWERS";
	public const string GameConvention = "GAMES CONVENTION";
	public const string IlluminatiTower = "ILLUMINATI TOWER";
}

/// <summary>
/// Tag strings. Most values match their identifiers, but BeastPoint and MainCanvas carry a space.
/// </summary>
public class TagNames 
{
	public const string Player = "Player";
	public const string Enemy = "Enemy";
	public const string Trap = "Trap";
	public const string Item = "Item";
	public const string Boss = "Boss";
	public const string Area = "Area";
	public const string PickUp = "PickUp";
	public const string BeastPoint = "Beast Point";

	public const string MainCanvas = "Main Canvas";

	public const string InteractiveCollider = "InteractiveCollider";
}

/// <summary>
/// Outbound links for rating, help, legal pages, social pages and the two app stores, plus the
/// support mail address. The two store entries use store URL schemes rather than http, so they open
/// the store app on the device instead of a browser page.
/// </summary>
public class SocialLinks
{
	public const string RATE_US = "http://short.example/yesprompt";
	public const string FAQ_URL = "https://www.studio.example/game/example-game/faq/";
	public const string SUPPORT_EMAIL = "support@example-game.example";
	public const string TERMS_AND_CONDITIONS_URL = "https://www.studio.example/terms-of-use/";
	public const string PRIVACY_POLICY_URL = "https://www.studio.example/example-game-privacy-policy/";
	public const string FACEBOOK = "https://www.facebook.com/ExampleGame";
	public const string TWITTER = "https://twitter.com/examplegame";
	public const string APPLE_STORE = "itms-apps://itunes.apple.com/app/example-game/id0000000000";
	public const string GOOGLE_PLAY_STORE = "market://details?id=com.example.game";
}

/// <summary>
/// Boss names as text. Values differ from their identifiers in form, and for Master the value is a
/// different name altogether.
/// </summary>
public class BossNames
{
	public const string ProffesorProbe = "Prof. Probe";
	public const string PoopyPie = "Poopy Pie";
	public const string CaptainWizard = "Capt.Wizard";
	public const string CaptainFootBaller = "Capt.Football";
	public const string CaptainAnime = "Capt.Anime";
	public const string Master = "Triangle Head";
}

/// <summary>
/// Enemy names, one per enemy kind, 27 in all. Every value has spaces except Hobo, FootBaller and
/// OBROTRAClone.
/// </summary>
public class EnemyNames
{
	public const string NormalChicken = "Chicken Normal";
	public const string GoldChicken = "Chicken Gold";
	public const string BlueThug = "Blue Thug";
	public const string RedThug = "Red Thug";
	public const string GreenThug = "Green Thug";
	public const string IlluminatiAssassin = "Illuminati Assassin";
	public const string EvilNurse = "Evil Nurse";
	public const string EvilDoctor = "Evil Doctor";
	public const string MutatedChicken = "Mutated Chicken";
	public const string MakeUpMonkey = "Makeup Monkey";
	public const string Hobo = "Hobo";
	public const string HoboJouster = "Hobo Jouster";
	public const string PooMonster = "Poo Monster";
	public const string CrazyCatLady = "Crazy Cat Lady";
	public const string SewerMutant = "Sewer Mutant";
	public const string SecurityGuard = "Security Guard";
	public const string CosplayCreeper = "Cosplay Creeper";
	public const string Cosplay = "Cosplayer Thug";
	public const string FootBaller = "FootBaller";
	public const string InternetTroll = "Internet Troll";
	public const string MasterChef = "Master Chef";
	public const string IlluminatiCultMember = "Illuminati Cult Member";
	public const string ShadowAssasin = "Shadow Assassin";
	public const string EliteAssasin = "Elite Assassin";
	public const string SecurityDroid = "Security Droid";
	public const string CameraBot = "Camera Bot";
	public const string OBROTRAClone = "OBROTRAClone";
}

/// <summary>
/// Four user group labels. NO_PURCHASERS is worded differently in its value.
/// </summary>
public class UserTags
{
	public const string NO_PURCHASERS = "Non purchasers";
	public const string MINNOWS = "Minnows";
	public const string DOLPHINS = "Dolphins";
	public const string WHALES = "Whales";
}

/// <summary>
/// Storage names for ten kinds of saved data. The values are opaque, data1 to data10 in declaration
/// order, so the identifier is the only record of what each holds. A new entry needs a value not
/// already used.
/// </summary>
public class FileNames
{
	public const string GameData = "data1";
	public const string Levels = "data2";
	public const string PurchasedWeapons = "data3";
	public const string Configuration = "data4";
	public const string Missions = "data5";
	public const string AWSUser = "data6";
	public const string TutorialData = "data7";
	public const string BeastsData = "data8";
	public const string ChallengesData = "data9";
	public const string LeaderboardData = "data10";
}

/// <summary>
/// Dialogue IDs grouped by story part: eight tutorial parts, then intro, boss and outro parts for
/// the labs, sewers, games convention and tower. Casing is not uniform, so copy values exactly.
/// </summary>
public class DialogIDs
{
	public const string TutorialPart1 = "TUTORIAL_DIALOGUE_1";
	public const string TutorialPart2 = "TUTORIAL_DIALOGUE_2";
	public const string TutorialPart3 = "TUTORIAL_DIALOGUE_3";
	public const string TutorialPart4 = "TUTORIAL_DIALOGUE_4";
	public const string TutorialPart5 = "TUTORIAL_DIALOGUE_5";
	public const string TutorialPart6 = "TUTORIAL_DIALOGUE_6";
	public const string TutorialPart7 = "TUTORIAL_DIALOGUE_7";
	public const string TutorialPart8 = "TUTORIAL_DIALOGUE_8";

	public const string LabsIntroPart1 = "LABS_INTRO_PART_1"; 
	public const string LabsIntroPart2 = "LABS_INTRO_PART_2";
	public const string LabsIntroPart3 = "LABS_INTRO_PART_3"; 
	public const string LabsBoss = "LABS_BOSS_PART_1"; 
	public const string LabsOutro =  "LABS_BOSS_OUTRO_PART_1";

	public const string SewersIntro = "SEWERS_INTRO_PART_1"; 
	public const string SewersBoss =  "SEWERS_BOSS_PART_1"; 
	public const string SewersOutro1 = "SEWERS_BOSS_OUTRO_PART_1"; 
	public const string SewersOutro2 = "SEWERS_BOSS_OUTRO_PART_2";

	public const string GamesConIntro = "GAMESCON_INTRO_PART_1";
	public const string GamesConBoss = "GAMESCON_BOSS_PART_1";
	/// <summary>
	/// Round pairs exist only for rounds 3, 6, 9 and 10, each with an intro and an outro.
	/// </summary>
	public const string GamesConRound3Intro = "GAMESCON_Round_3_Intro";
	public const string GamesConRound3Outro = "GAMESCON_Round_3_Outro";
	public const string GamesConRound6Intro = "GAMESCON_Round_6_Intro";
	public const string GamesConRound6Outro = "GAMESCON_Round_6_Outro";
	public const string GamesConRound9Intro = "GAMESCON_Round_9_Intro";
	public const string GamesConRound9Outro = "GAMESCON_Round_9_Outro";
	public const string GamesConRound10Intro = "GAMESCON_Round_10_Intro";
	public const string GamesConRound10Outro = "GAMESCON_Round_10_Outro";

	/// <summary>
	/// Round 1 has only an intro. Round 10 runs an intro, three mid parts and two outros.
	/// </summary>
	public const string TOWER_ROUND_1_INTRO = "TOWER_ROUND_1_INTRO";
	public const string TOWER_ROUND_10_INTRO = "TOWER_ROUND_10_INTRO";
	public const string TOWER_ROUND_10_MID_PART_1 = "TOWER_ROUND_10_MID_PART_1";
	public const string TOWER_ROUND_10_MID_PART_2 = "TOWER_ROUND_10_MID_PART_2";
	public const string TOWER_ROUND_10_MID_PART_3 = "TOWER_ROUND_10_MID_PART_3";
	public const string TOWER_ROUND_10_OUTRO = "TOWER_ROUND_10_OUTRO";
	public const string TOWER_ROUND_10_OUTRO_2 = "TOWER_ROUND_10_OUTRO_2";
}
