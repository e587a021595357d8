/*
 * Maps each mission, described by its identifier, to a short code made of a tier letter and a
 * number: A1 to A15, B1 to B41, C1 to C32, D1 to D29, E1 and E2. MissionManager passes these codes
 * to MissionLoader.CheckIfMissionIsCompleted when a matching game event happens, so the string
 * value, not the identifier, is what reaches the loader. The members are const, so each value is
 * compiled into every caller. Changing a value changes which mission those calls report while the
 * identifier stays the same.
 */
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour but holds only constants, which callers read as MissionIDs.Name with
/// no instance or scene object.
/// </summary>
public class MissionIDs : MonoBehaviour {

    /// <summary>
    /// Tier A codes, A1 to A15, numbered in declaration order; MissionManager sends none of them.
    /// </summary>
    public const string SkipthismissionbywatchingaVideo = "A1";
    public const string SwapWeaponsduringaFight = "A2";
    public const string Perform10DodgeRolls = "A3";
    public const string Damage10EnemiesusingKSIsChargedAttack = "A4";
    public const string PlayaSurvivalGameintheArena = "A5";
    public const string Smash5bjects = "A6";
    public const string Open1WeaponPackfromtheCrispyCock = "A7";
    public const string Unlockthe3rdWeaponSlotonce = "A8";
    public const string UnleashBeastMode3times = "A9";
    public const string PlayaCustomgameintheArena = "A10";
    public const string CollectaChickenandChipsHealthBoost = "A11";
    public const string Explode5Barrels = "A12";
    public const string KillaDailyBonusGoldChickenoutsidetheCrispyCock = "A13";
    public const string Kill5DailyBonusGoldenChickens = "A14";
    public const string CompletelyUseWeaponsDurability5times = "A15";


    /// <summary>
    /// Tier B codes, B1 to B41, the lowest counts of the repeated mission kinds. MissionManager
    /// sends B1 from ComboCountReach and B2, B7, B13, B22 and B31 from KillEnemies.
    /// SameTimeKilledEnemiesCheck sends B5, B16, B19 and B21, and KillEnemiesTimerCheck sends B11
    /// and B34. ArenaFinished sends B12, HealthLowCheck sends B10 and B27, and the beast-mode and
    /// low-health kill methods send B23 and B25. MissionEnemyCheck sends the "against 5" wins.
    /// </summary>
    public const string Geta9HitCombo = "B1";
    public const string Defeat20EnemieswithMediumWeapons = "B2";
    public const string WinaCustomArenagameagainst5Assassins = "B3";
    public const string Interrupt5Enemies = "B4";
    public const string Kill2EnemieswithasinglePunchattack = "B5";
    public const string Kill5ChickensoutsidetheCrispyCock = "B6";
    public const string Defeat20EnemieswithFistweapons = "B7";
    public const string Stun15EnemiesinBeastModeusingtheChargedAttack = "B8";

    /// <summary>
    /// MissionEnemyCheck sends B9 for the roster entry named "Evil Doctor" at a count of exactly 5;
    /// the C and D counterparts follow at 6 and 7.
    /// </summary>
    public const string WinaCustomArenagameagainst5EvilScientists = "B9";
    /// <summary>
    /// HealthLowCheck sends this outside the SlaughterHouse and Battlelab scenes at under 30
    /// percent health. The same call also tests the under-20 and under-10 codes, so one low finish
    /// can report three.
    /// </summary>
    public const string FinishanyStoryRoundwithunder30PercentHealthRemaining = "B10";
    /// <summary>
    /// Despite the five seconds in its name, KillEnemiesTimerCheck sends B11 from both its
    /// three-second and five-second windows whenever exactly three kills are stored.
    /// </summary>
    public const string Kill3Enemiesinunder5seconds = "B11";
    public const string SurviveinArenaSurvivalfor1minute = "B12";
    public const string Defeat20EnemieswithLongweapons = "B13";
    public const string Smash10Objects = "B14";
    public const string CompleteanyStoryRoundwithouttakinganydamage = "B15";
    public const string Kill2Enemieswith1ChargedAttack = "B16";

    public const string WinaCustomArenagameagainst5PooMonsters = "B17";
    public const string InterrupteveryEnemyChargedAttackinanyStoryRound = "B18";
    public const string Kill3ChickensoutsidetheCrispyCockwithasingleChargedAttack = "B19";
    public const string WinaCustomArenagameagainst5MutatedChickens = "B20";
    public const string Kill2EnemieswithasingleWeaponstrike = "B21";
    public const string Defeat20EnemieswithShortWeapons = "B22";
    public const string Kill20EnemieswhileinBeastMode = "B23";
    public const string StartanygammodewithaGoldWeaponequipped = "B24";
    public const string Kill10Enemieswhileyouhaveunder10PercentHealth = "B25";
    public const string WinaCustomArenagameagainst5SewerMutants = "B26";
    public const string CompleteaCustomArenagamewithunder30PercentHealthremaining = "B27";
    public const string Electrocute10Enemies = "B28";
    public const string Stun10Enemies = "B29";
    public const string WinaCustomArenagameagainst5HoboJousters = "B30";
    public const string Defeat20EnemieswithThrownWeapons = "B31";
    public const string WinaCustomArenagameagainst5MakeupMonkeys = "B32";
    public const string WinaCustomArenaagainst5CatLadies = "B33";
    public const string KillaRedBlueandGreenThugwithin3secondsofeachother = "B34";
    public const string KillanEnemywithaCrazyCatLadysCatcoveringyourscreen = "B35";
    public const string KillanEvilDoctorwithin2secondsofhimTeleporting = "B36";
    public const string KnockaHoboJousteroutofhistrolleyusingaChargedAttack = "B37";
    public const string KillaMakeupMonkeywithin2secondsafterhestartsblocking = "B38";
    public const string Explode20MutatedChickeneggs = "B39";
    public const string Kill2SmallPooMonsterswithin1secondofeachother = "B40";
    public const string Survive3SewerMutantsChargedAttacksinasingleround = "B41";



    /// <summary>
    /// Tier C codes, C1 to C32, mostly the second step of the B kinds: a 12-hit combo, 30 kills per
    /// weapon class, 6 of one enemy type, two minutes of survival and under 20 percent health.
    /// </summary>
    public const string DefeatanyBosswithouttakingdamage = "C1";
    public const string Defeat30EnemieswithFistWeapons = "C2";

    public const string WinaCustomArenagameagainst6MakeupMonkeys = "C3";
    public const string Geta12HitCombo = "C4";
    public const string Interrupt10Enemies = "C5";
    public const string WinaCustomArenagameagainst6PooMonsters = "C6";
    public const string Kill3EnemieswithasingleChargedAttack = "C7";
    public const string Kill10ChickensoutsidetheCrispyCock = "C8";
    public const string Stun30EnemiesinBeastModusingtheChargedAttack = "C9";
    public const string WinaCustomArenagameagainst6MutatedChickens = "C10";
    public const string FinishanyStoryRoundwithunder20PercentageHealthremaining = "C11";
    public const string Defeat30EnemieswithLongWeapons = "C12";

    public const string WinaCustomArenagameagainst6Assassins = "C13";
    public const string Kill5Enemiesin5seconds = "C14";
    public const string SurviveinArenaSurvivalfor2minutes = "C15";
    public const string Smash20Objects = "C16";
    public const string Open2WeaponPacksfromtheCrispyCock = "C17";
    public const string WinaCustomArenagameagainst6HoboJousters = "C18";
    public const string Defeat30EnemieswithShortWeapons = "C19";
    /// <summary>
    /// SameTimeKilledEnemiesCheck sends C20 when killEnemiesWithWeapon is exactly 3; references
    /// must use the identifier as declared, trailing v included.
    /// </summary>
    public const string Kill3EnemieswithasingleWeaponstrikev = "C20";
    public const string Kill4ChickensoutsidetheCrispyCockwithasingleChargedAttack = "C21";
    public const string Defeat30EnemieswithMediumWeapons = "C22";
    public const string WinaCustomArenagamAgainst6EvilScientists = "C23";
    public const string Kill40EnemieswhileinBeastMode = "C24";
    public const string Startanygamemodewith2GoldWeaponsequipped = "C25";
    public const string Kill20Enemieswhileyouhaveunder10PercentageHealth = "C26";
    public const string WinaCustomArenagameagainst6CatLadies = "C27";
    public const string CompleteaCustomgameintheArenawithunder20PercentageHealthremaining = "C28";
    public const string Electrocute20Enemies = "C29";
    public const string Stun20Enemies = "C30";
    public const string Defeat30EnemieswithThrownWeapons = "C31";
    public const string WinaCustomArenagameagainst6SewerMutants = "C32";




    /// <summary>
    /// Tier D codes, D1 to D29, the third step: a 15-hit combo, 40 kills per weapon class, 7 of one
    /// enemy type, three minutes of survival and under 10 percent health.
    /// </summary>
    public const string Geta15HitCombo = "D1";
    public const string Defeat40EnemieswithMediumWeapons = "D2";
    public const string WinaCustomArenagameagainst7PooMonsters = "D3";
    public const string Interrupt15Enemies = "D4";
    public const string Kill4EnemieswithasingleChargedAttack = "D5";
    public const string WinaCustomArenagameagainst7HoboJousters = "D6";
    public const string Kill15ChickensoutsidetheCrispyCock = "D7";
    public const string Defeat40EnemieswithFistWeapons = "D8";
    public const string WinaCustomArengameagainst7MakeupMonkeys = "D9";
    public const string FinishanyStoryRoundwithunder10PercentHealthremaining = "D10";
    public const string Kill7Enemiesinunder5Seconds = "D11";
    public const string SurviveinArenaSurvivalfor3minutes = "D12";
    public const string WinaCustomArenagameagainst7Assassins = "D13";
    public const string Smash30Objects = "D14";
    public const string Defeat40EnemieswithShortWeapons = "D15";
    public const string WinaCustomArenagameagainst7MutatedChickens = "D16";
    public const string Open3WeaponPacksfromtheCrispyCock = "D17";
    public const string Kill5ChickensoutsidetheCrispyCockwithasingleChargedAttack = "D18";
    public const string WinaCustomArenagameagainst7CatLadies = "D19";
    public const string Kill60EnemieswhileinBeastMode = "D20";
    public const string Defeat40EnemieswithLongWeapons = "D21";
    public const string StartanygameRoundwith3GoldWeaponsequipped = "D22";
    public const string Kill30Enemieswhileyouhaveunder10PercentHealth = "D23";
    public const string Stun30Enemies= "D24";
    public const string WinaCustomArenagameagainst7EvilScientists = "D25";
    public const string CompleteaCustomgameintheArenawithunder10PercentHealthremaining = "D26";
    public const string Electrocute30Enemies = "D27";
    public const string Defeat40EnemieswithThrownWeapons = "D28";
    public const string WinaCustomArenagameagainst7SewerMutants = "D29";

    /// <summary>
    /// Tier E has only two codes. ArenaFinished sends E1 alone when more than 240 seconds have
    /// elapsed, in place of the shorter survival codes.
    /// </summary>
    public const string SurviveinArenaSurvivalfor4minutes = "E1";
    public const string Open4WeaponPacksfromtheCrispyCock = "E2";


}
