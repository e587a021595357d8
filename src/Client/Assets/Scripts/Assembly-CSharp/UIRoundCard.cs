/*
 * Presents one round as a card. Init fills the name, label, lock state, background and complete
 * banner from a LevelData. The button handlers use that same data to open the round's panel, its
 * leaderboard or an unlock popup, and log analytics along the way.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoundCard : MonoBehaviour
{
	public Image roundBackground;
	public Text buttonText;

	public UIRoundCompleteBanner completeBanner;
	public GameObject lockedImage;
	public PanelButton button;
	public AudioPrefab audioP;
	public GameObject highScoreButton;

	private LevelData levelData;
	private MainMenuManager mainMenuManager;

	/// <summary>
	/// Reads levelData, so it is only valid after Init.
	/// </summary>
	public string SceneName { get { return levelData.sceneName; } }

	public void Init(MainMenuManager mainMenuManager, LevelData roundInfo)
	{
		this.mainMenuManager = mainMenuManager;
		levelData = roundInfo;
		// The GameObject is renamed to the scene name.
		name = roundInfo.sceneName;
		buttonText.text = roundInfo.roundName;
		button.SetLockState(roundInfo.unlocked, levelData.sceneName);
		// Locked rounds keep the prefab background and hide the high score button.
		if (roundInfo.unlocked)
		{
			roundBackground.sprite = mainMenuManager.GameManager.levelLoader.GetLevelImages(roundInfo.sceneName);
			lockedImage.SetActive(false);
			highScoreButton.SetActive(true);
		}
		else
		{
			lockedImage.SetActive(true);
			highScoreButton.SetActive(false);
		}

		completeBanner.Init(roundInfo);
	}

	public void OpenLeaderBoard()
	{
		EventBuilder.Build(AnalyticsHelper.GetRoundSelectCategory(levelData.sceneName),
		AdActions.IS.LEADERBOARD_ROUND,
		new System.Collections.Generic.Dictionary<string, object> {
			{ "round-num",  AnalyticsHelper.GetRoundNumber(levelData.sceneName).ToString() }
		}
		);

		// An empty round leaderboard shows the internet error popup instead of opening the
		// leaderboard panel.
		if (mainMenuManager.GameManager.leaderboardsLoader.Leaderboards.roundLeaderboard.Count == 0)
		{
			mainMenuManager.GameManager.views.popUpManager.LoadPopUp("Internet Error Popup", string.Empty, string.Empty);
		}

		else
		{
			mainMenuManager.PanelNagivation.OpenPanelWithID(
			MainMenuPanelID.LEADERBOARDS,
			TransitionID.LEADERBOARDS,
			levelData

			);

		}
	}

	public void OpenPoster()
	{
		if (levelData.unlocked)
		{
			SelectRound();
			// The parameter is set before OpenPanel, so the panel opens with this round's data.
			button.parameter = levelData;
			button.OpenPanel();
		}
		else
		{
			mainMenuManager.GameManager.views.popUpManager.LoadPopUp(
				"Unlock This By Popup",
				levelData.LevelName,
				levelData.roundName
			 );
		}

		if (audioP != null)
		{
			mainMenuManager.GameManager.soundManager.PlayFXSound(audioP);
		}
	}

	void SelectRound()
	{
		EventBuilder.Build(
			AnalyticsHelper.GetRoundSelectCategory(levelData.sceneName),
				AdActions.IS.SELECT_ROUND,
				new System.Collections.Generic.Dictionary<string, object> {
					{
						"scene-name",
						levelData.sceneName
					}
				});
	}
}
