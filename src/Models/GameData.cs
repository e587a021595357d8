/*
 * Player save state, covering flags, counters, currencies, settings and timestamps, marked for
 * both XML serialization (root element GameData) and .NET serialization. OptionalField lets the
 * binary formatter read older saves that lack the later fields. Those fields then hold default
 * values instead of the initializers shown, because that formatter does not run field
 * initializers.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

[XmlRootAttribute("GameData")][Serializable]
public class GameData
{

    public bool               slotIsUnlocked;

    public bool               hasShowRateUs;

    public bool               facebookLiked;

    public bool               twitterFollowed;

    public int                arenaRank;//0

	public int 		          arenaScore;//0

	public int 	              cardSwapAdCounter;//0

    public int                missionAdCounter;//0

    public int                slotAdCounter;//0

    public int                megadealCounter;

    public int                sessions;

	public DateTime           rateUsReminder; //01 01 0001 00:00:00

    public DateTime           lastUpdatedTime;//1/1/0001 12:00:00 AM

    [OptionalField(VersionAdded = 2)]
    public DateTime 			energy_system_LastUse;

    [OptionalField(VersionAdded = 6)]
    public int 					currentWeaponsPoints = 0;

    [OptionalField(VersionAdded = 7)]
    public int monthlyHCCounter = 0;
    [OptionalField(VersionAdded = 7)]
    public DateTime lastMonthlyHCAwarded;

    [OptionalField(VersionAdded = 9)]
    public bool hasPostPonedRateUs;


    [OptionalField(VersionAdded = 11)]
    public CustomDictionary<string, object> mAdCaps;

    [OptionalField(VersionAdded = 15)]
    public SerializableKeyValue[] AdCapList;

    /// <summary>
    /// XmlSerializer skips readonly fields, so in XML saves this always reads back as 1.2.
    /// ForceUpdate compares the remote version_code against it.
    /// </summary>
    public readonly float       bundleVersionCode = 1.2f;

    public bool                 rightHandedControls = true ;//true

    public bool                 hasAdayPassed = true;//true

    public int                  currentIllumi = 1000;

	public float                musicVolume = 0.2f;//0.2f

	public float                sfxVolume = 1f;//1f

    public string weaponDealChosenWeapon = string.Empty;

    public string userTag = string.Empty;

    /// <summary>
    /// UtcNow initializers take the construction time, so a fresh save starts with the leaderboard
    /// updated now and with the free Illumi and video wait times a day in the past.
    /// </summary>
    public DateTime lastLeaderboardUpdate = DateTime.UtcNow;


    public DateTime freeIllumiDateTime = DateTime.UtcNow.AddDays(-1f);

    [OptionalField(VersionAdded = 2)]
    public int energy_system_units = 10;

    [OptionalField(VersionAdded = 3)]
    public string[] equipedWeapons = new string[3];

    [OptionalField(VersionAdded = 7)]
    public int currentHardCurrency = 25;

    [OptionalField(VersionAdded = 8)]
    public string EquipedBeast = string.Empty;//String.Empty

    [OptionalField(VersionAdded = 10)]
    public bool firstTimeWeaponBox = true;

    [OptionalField(VersionAdded = 12)]
    public DateTime watch_video_wait_time = DateTime.UtcNow.AddDays(-1f); 

    [OptionalField(VersionAdded = 13)]
    public bool showFacebooKPopup = true; 

    [OptionalField(VersionAdded = 14)]
    public bool showFourthSlotUnlock = true;

    /// <summary>
    /// new DateTime() equals DateTime.MinValue, meaning no bonus has been collected yet.
    /// </summary>
    public DateTime lastCollectedDailyBonus = new DateTime();
}
