/*
 * Holds the player's tutorial flags and a keyed progress array, serialised as XML under a
 * TutorialData root. The constructor seeds eighteen step keys, 00 to 17, all false. A new record
 * therefore already has every entry that TutorialLoader.SaveTutorialTracking and HasTrackedKey
 * look up.
 */
using System.Xml.Serialization;

[System.Serializable]
[XmlRoot(ElementName = "TutorialData")]
public class TutorialData
{
	public bool enemiesHasFirstTimeCharged;
	public bool hasShowedPart1Tutorial;
	public bool hasShowedLabTutorial;
	public bool hasShowedMainMenuTutorialPart1;
	public bool hasGivenFreeWeaponBox;
	public bool hasShowedMainMenuTutorialPart2;
	/// <summary>
	/// TutorialLoader.TutorialIsCompleted reports this flag as completion of the whole tutorial.
	/// </summary>
	public bool hasShowedutorialRoundTwo;

	[System.Runtime.Serialization.OptionalField(VersionAdded = 14)]
	public TutorialTrackerData[] tutorialProgressTrack;

	public TutorialData()
	{
		tutorialProgressTrack = new TutorialTrackerData[]
		{
			new TutorialTrackerData("00_title_screen_tut", false)
			, new TutorialTrackerData("01_gp_tut", false)
			, new TutorialTrackerData("02_round1_tut", false)
			, new TutorialTrackerData("03_part2_checkpoint_tut", false)
			, new TutorialTrackerData("04_dialogue_tut", false)
			, new TutorialTrackerData("05_fight_tab_tut", false)
			, new TutorialTrackerData("06_weapons_tab_tut", false)
			, new TutorialTrackerData("07_weapon_box_open_tut", false)
			, new TutorialTrackerData("08_weapons_tab_tut", false)
			, new TutorialTrackerData("09_weapons_shop_tut", false)
			, new TutorialTrackerData("10_dialogue_tut", false)
			, new TutorialTrackerData("11_part3_checkpoint_tut", false)
			, new TutorialTrackerData("12_round_select_tut", false)
			, new TutorialTrackerData("13_weapon_select_tut", false)
			, new TutorialTrackerData("14_weapon_equip_tut", false)
			, new TutorialTrackerData("15_weapon_select_tut", false)
			, new TutorialTrackerData("16_round2_tut", false)
			, new TutorialTrackerData("17_complete_tut", false)
		};
	}
}



/// <summary>
/// A struct, so changes must go through the array index; editing a copied element leaves the array
/// unchanged.
/// </summary>
[System.Serializable]
public struct TutorialTrackerData
{
	public string key;
	public bool value;

	/// <summary>
	/// _value defaults to false, so a step created with only a key starts unfinished.
	/// </summary>
	public TutorialTrackerData(string _key, bool _value = false)
	{
		key = _key;
		value = _value;
	}
}
