/*
 * Persistent singleton that meters play energy stored in the saved game data, refilling one unit
 * per configured interval since the last recorded use. Update calls Tick only while the count is
 * below the configured maximum; Tick credits whole elapsed intervals and computes the countdowns
 * the UI reads. Spend and Credit change the saved count, save it and raise static events that
 * renderers listen to. Instance builds the manager on demand, either from an existing scene object
 * or from a Resources prefab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnergySystemManager : MonoBehaviour
{

	public delegate void UnitIncreasedDelegate(int units);
	public static event UnitIncreasedDelegate Event_UnitIncreased;

	public delegate void UnitSpendDelegate();
	public static event UnitSpendDelegate Event_UnitSpend;

	int totalUnits;
	float rechargeSeconds;
	static EnergySystemManager instance = null;

	/// <summary>
	/// Only scenes named here cost energy when loaded through SpendOrWarnBeforeLoadLevel; every
	/// other scene is let through without spending.
	/// </summary>
	List<string> CheckEnergySceneList = new List<string>{"SlaughterHouse"};

	TimeSpan lastRemainingTimeSpan;
	TimeSpan lastRemainingUnitTimeSpan;

	public int TotalUnits {
		get { 
			return totalUnits;
		}
	}

	public int CurrentUnits {
		get {
			return GameManager.Instance.gameLoader.GameData.energy_system_units; 
		}
	}

	public TimeSpan TimeUntilFullyCharged {
		get { 
			return lastRemainingTimeSpan;
		}
	}

	public TimeSpan TimeUntilNextUnitCharged {
		get { 
			return lastRemainingUnitTimeSpan;
		}
	}

	/// <summary>
	/// The first read runs Init, so callers can use the manager before any scene object has woken.
	/// </summary>
	public static EnergySystemManager Instance {
		get { 
			if (instance == null) {
				Init ();
			}
			return instance; 
		}
	}

	public void Awake()
	{
		instance = this;
		DontDestroyOnLoad (gameObject);

		// The maximum units and the recharge interval are read from remote configuration each time
		// Awake runs.
		totalUnits = GameManager.Instance.amazonManager.configHandler.Configuration.energy_system_default_units;
		rechargeSeconds = GameManager.Instance.amazonManager.configHandler.Configuration.energy_system_recharge_seconds;
	}

	void Update()
	{
		if (IsFull ()) {
			return;
		}

		Tick ();
	}

	public static void Init()
	{
		if (instance != null)
		{
			return;
		}

		instance = GameObject.FindObjectOfType<EnergySystemManager>();

		if (instance != null)
		{
			// Awake is called directly so that instance and the configured limits are set before
			// Init returns.
			instance.Awake();
			return;
		}

		GameObject go = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/EnergySystem"));
		EnergySystemManager component = go.GetComponent<EnergySystemManager> ();
		component.Awake ();
	}

	public void Tick()
	{
		// At this point lastRemainingTimeSpan holds the time elapsed since the last use; it is
		// overwritten with the full-refill countdown at the end of the method.
		lastRemainingTimeSpan = DateTime.UtcNow - GameManager.Instance.gameLoader.GameData.energy_system_LastUse;
		lastRemainingUnitTimeSpan = TimeSpan.FromSeconds (rechargeSeconds) - lastRemainingTimeSpan;
		float elapsedSeconds = (float)lastRemainingTimeSpan.TotalSeconds;
		// Example: with a 600 s interval, 3 of 5 units and 300 s elapsed, the ratio is 0.5 and
		// floors to 0, so nothing is credited. The next unit is then 300 s away and a full refill
		// is 2 × 600 − 300 = 900 s away.
		float elapsedUnitsDec = elapsedSeconds / rechargeSeconds;
		int elapsedUnits = Mathf.FloorToInt (elapsedUnitsDec);

		if (elapsedUnits > 0) {

			// The credit is clamped so it never pushes past the maximum: 4 of 5 units with 3
			// elapsed intervals credits only 1. Credit also resets the last-use time to now, so
			// any leftover partial interval is dropped.
			elapsedUnits = (GameManager.Instance.gameLoader.GameData.energy_system_units + elapsedUnits > TotalUnits) ? TotalUnits - GameManager.Instance.gameLoader.GameData.energy_system_units : elapsedUnits;
			Credit (elapsedUnits);
		}

		int missingUnits = TotalUnits - GameManager.Instance.gameLoader.GameData.energy_system_units;
		TimeSpan missingRefillTime = TimeSpan.FromSeconds (missingUnits * rechargeSeconds);
		lastRemainingTimeSpan = missingRefillTime - lastRemainingTimeSpan;
	}

	/*
	 *  Checks energy values, if not enough then shows global warning popup & returns false.
	 */
	public static bool SpendOrWarnBeforeLoadLevel(string levelName)
	{
		bool shouldCheckEnergy = Instance.CheckEnergySceneList.Contains(levelName);
		if(!shouldCheckEnergy)
		{
			return true;
		}

		return SpendOrWarn(false);
	}

	/*
	 *  Checks energy values, if not enough then shows global warning popup & returns false.
	 */
	public static bool SpendOrWarn(bool mainMenuOnFail)
	{
		if (Instance.HasEnergy ()) {
			Instance.Spend ();
			return true;
		}

		MonoSingleton<PopUpManager>.Instance.LoadPopUp ("Out Of Energy Popup", string.Empty, string.Empty, null, null);
		return false;
	}

	/*
	 *  Values requests methods
	 */
	public void Spend()
	{
		// Update skips Tick while full, so the last-use time may be old; resetting it here starts
		// the first refill interval from this spend.
		if (IsFull ()) {
			GameManager.Instance.gameLoader.GameData.energy_system_LastUse = DateTime.UtcNow;	// Restart timer to fill the empty bar
		}
		GameManager.Instance.gameLoader.GameData.energy_system_units--;
		GameManager.Instance.gameLoader.GameDataSave ();
		if (GameManager.Instance.gameLoader.GameData.energy_system_units == 0) {
			EventBuilder.Build (AnalyticsHelper.ScreenCategory (), AdActions.IS.ENERGY_RUN_OUT, AdLabels.IS.ROUND, AdValues.IS.DEFAULT, null);
		}
		if (Event_UnitSpend != null) {
			Event_UnitSpend.Invoke ();
		}

	}

	public void Credit(int units)
	{
		GameManager.Instance.gameLoader.GameData.energy_system_LastUse = DateTime.UtcNow;
		GameManager.Instance.gameLoader.GameData.energy_system_units += units;
		GameManager.Instance.gameLoader.GameDataSave ();
		if (Event_UnitIncreased != null) {
			Event_UnitIncreased.Invoke (units);
		}
	}

	public bool HasEnergy()
	{
		return GameManager.Instance.gameLoader.GameData.energy_system_units > 0;
	}

	public bool IsFull()
	{
		return GameManager.Instance.gameLoader.GameData.energy_system_units >= TotalUnits;
	}

	public bool IsEmpty()
	{
		return GameManager.Instance.gameLoader.GameData.energy_system_units == 0;
	}
}
