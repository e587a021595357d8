/*
 * Drives one level button in the main menu. Init finds the LevelData whose LevelName equals
 * LevelID, and Open shows or hides the lock overlay from it. OpenPoster opens round selection for
 * an unlocked level, or an unlock popup for a locked one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevel : MonoBehaviour
{
	public string LevelID;
	public GameObject lockedImage;
	public Button selectButton;
	public AudioPrefab audioP;

	private LevelData levelData;
	private MainMenuManager mainMenuManager;

	public void Init(MainMenuManager mainMenuManager)
	{
		this.mainMenuManager = mainMenuManager;
		// Find returns null when no level matches; Open and OpenPoster then skip all level work,
		// though OpenPoster still plays the sound.
		levelData = mainMenuManager.GameManager.levelLoader.LevelList.Find(item => item.LevelName == LevelID);
	}

	public void Open()
	{
		if (levelData != null)
		{
			if (levelData.unlocked)
			{
				lockedImage.SetActive(false);
			}
			else
			{
				lockedImage.SetActive(true);
			}
		}
	}

	public void OpenPoster()
	{
		if (levelData != null)
		{
			if (levelData.unlocked)
			{
				// Each known level name picks its own transition; any other name opens nothing.
				switch (levelData.LevelName)
				{
					case "LABS":
						mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.ROUND_SELECTION, TransitionID.LABS, levelData.LevelName);
						break;

					case "SEWERS":
						mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.ROUND_SELECTION, TransitionID.SEWERS, levelData.LevelName);
						break;
					case "GAMES CONVENTION":
						mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.ROUND_SELECTION, TransitionID.GAME_CONVENTION, levelData.LevelName);
						break;
					case "ILLUMINATI TOWER":
						mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.ROUND_SELECTION, TransitionID.ILLUMINATI_TOWER, levelData.LevelName);
						break;
				}

			}
			else
			{
				mainMenuManager.GameManager.views.popUpManager.LoadPopUp("Unlock This By Popup", levelData.LevelName, levelData.roundName, null, null);


			}
			// Logged for both locked and unlocked taps, passing whether the level is locked.
			EventBuilder.Build(
				AdCategories.IS.FIGHT_TAB_MM,
				AnalyticsHelper.GetLockedOrUnlockedLevel(!levelData.unlocked, LevelID)
			);
		}

		if (audioP != null)
		{
			mainMenuManager.GameManager.soundManager.PlayFXSound(audioP);
		}
	}
}
