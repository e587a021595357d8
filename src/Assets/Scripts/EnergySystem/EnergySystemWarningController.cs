/*
 * Out-of-energy panel that writes the current and maximum units and a countdown to the next unit
 * each frame. When closed, it sends the player to the main menu if Show was told to.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class EnergySystemWarningController : MonoBehaviour {

    public GameObject Root;

    public Text EnergyText;
    public Text TimeText2;
    bool mainMenuOnClose;
    EnergySystemManager energySystemManager;
    /// <summary>
    /// MonoBehaviour Functions
    /// </summary>

    void Awake()
    {
        energySystemManager = EnergySystemManager.Instance;
        // The panel starts hidden; Show must be called to reveal it.
        Hide();
    }

    void Update()
    {
		int totalUnits = energySystemManager.TotalUnits;
		int currentUnits = energySystemManager.CurrentUnits;

        EnergyText.text = string.Format("Energy {0} / {1}", currentUnits, totalUnits);

        TimeSpan timeUntilNextUnit = energySystemManager.TimeUntilNextUnitCharged;
		if (timeUntilNextUnit.TotalSeconds > 0) {
			// Hours are zero-padded here, for example 00h:04m:09s; a zero or negative time shows
			// --:--.
			TimeText2.text = string.Format ("Next Drumstick in : {0:D2}h:{1:D2}m:{2:D2}s", timeUntilNextUnit.Hours, 
				timeUntilNextUnit.Minutes,
				timeUntilNextUnit.Seconds);
        } else {
            TimeText2.text = "--:--";
        }
    }

    public void OnClosePress()
    {
        Hide();
        if(!mainMenuOnClose)
        {
            return;
        }

        // The scene loads after the panel hides, and only when Show received true.
        SceneManager.LoadScene("Main Menu");
    }

    public void Show(bool mainMenuOnClose)
    {
        this.mainMenuOnClose = mainMenuOnClose;
        Root.SetActive(true);
    }

    public void Hide()
    {
        Root.SetActive(false);
    }
}
