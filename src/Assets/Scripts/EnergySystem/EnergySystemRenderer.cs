/*
 * Energy HUD element that, while shown, writes the current and maximum units and a countdown to
 * the next unit each frame, reading values computed by the manager's Tick. It also clears the
 * countdown text when a credit event reports enough units.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class EnergySystemRenderer : MonoBehaviour {

    public Text EnergyText;
    public Text TimeText;
    bool Visible;
    EnergySystemManager energySystemManager;

    /// <summary>
    /// MONOBEHAVIOUR FUNCTIONS
    /// </summary>
    void OnEnable()
    {
        EnergySystemManager.Event_UnitIncreased += EnergySystemManager_Event_UnitIncreased;
    }

    void Start()
    {
        // Init makes sure a manager exists before the scene-wide search below picks it up.
        EnergySystemManager.Init();
        energySystemManager = FindObjectOfType<EnergySystemManager>();
        Show();
    }

    void Update()
    {
        if (!Visible)
        {
            return;
        }

        RenderEnergy();
    }

    void OnDisable()
    {
        EnergySystemManager.Event_UnitIncreased -= EnergySystemManager_Event_UnitIncreased;
    }

    /// <summary>
    /// PUBLIC METHODS
    /// </summary>
    public void Hide()
    {
        Visible = false;
    }

    public void Show()
    {
        EnergySystemManager.Init();
        Visible = true;
    }

    /// <summary>
    /// PRIVATE METHODS
    /// </summary>
	void RenderEnergy()
	{
		if (energySystemManager == null) {
			return;
		}

        int totalUnits = energySystemManager.TotalUnits;
        int currentUnits = energySystemManager.CurrentUnits;

		EnergyText.text = string.Format ("{0}/{1}", currentUnits, totalUnits);

		TimeSpan timeUntilNextUnit = energySystemManager.TimeUntilNextUnitCharged;
        if (timeUntilNextUnit.TotalSeconds > 0) {
			// With hours the text reads like 1h:05m:09s, otherwise like 5:09; the Hours component
			// excludes whole days.
			if (timeUntilNextUnit.Hours > 0) {
				TimeText.text = string.Format ("{0:D1}h:{1:D2}m:{2:D2}s", timeUntilNextUnit.Hours,
					timeUntilNextUnit.Minutes,
					timeUntilNextUnit.Seconds);
			} else {
				TimeText.text = string.Format ("{0:D1}:{1:D2}", timeUntilNextUnit.Minutes,
					timeUntilNextUnit.Seconds);
			}


        } else {
            // A zero or negative time shows no countdown.
            TimeText.text = string.Empty;
        }
    }

    void EnergySystemManager_Event_UnitIncreased(int units)
    {
        int totalUnits = EnergySystemManager.Instance.TotalUnits;
        // The subtraction uses the credited amount, not the current count, so the text is cleared
        // only when a single credit covers the whole maximum, for example 5 credited out of 5.
        int missingUnits = totalUnits - units;

        if(missingUnits <= 0)
        {
            TimeText.text = string.Empty;
        }
    }
}
