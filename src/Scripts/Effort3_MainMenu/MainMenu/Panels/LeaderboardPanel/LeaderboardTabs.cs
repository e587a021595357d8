/*
 * Switches between the global and friends leaderboards for one level, closing the other before
 * opening one and disabling the button of the tab that is showing. Open stores the level, fills in
 * the score header and round name, then opens the global tab by default. Init hands the
 * GameManager to both leaderboards and must run before Open, and Open must run before either
 * switch method because they read levelData.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class LeaderboardTabs : MonoBehaviour
{
	
	private enum Leaderboards
	{
		GLOBAL,
		FRIENDS,
	}

	public GlobalLeaderboard    globalLeaderboard;
	public FriendsLeaderboard	friendsLeaderboard;
	public Button               facebookFriensButton;
	public Button               globalButton;
	public TextMeshProUGUI           leaderboardName;
	public PlayerLeaderboardScore	myScore;

	private LevelData levelData;
	
	public void Init(GameManager gameManager)
	{
		globalLeaderboard.Init(gameManager);
		friendsLeaderboard.Init(gameManager);
	}

	public void Open(LevelData levelData)
	{
		this.levelData = levelData;

		myScore.Open(levelData.playerScore, levelData.OBROTRAScore);
		leaderboardName.text = levelData.roundName;

		OpenGloballeaderboard();
		gameObject.SetActive(true);
	}

	public void Close()
	{
		CloseLeadeboard(Leaderboards.FRIENDS);
		CloseLeadeboard(Leaderboards.GLOBAL);
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Closing the friends tab first destroys its rows, so the two lists are never shown together.
	/// </summary>
	public void OpenGloballeaderboard()
	{
	    CloseLeadeboard(Leaderboards.FRIENDS);
		OpenLeaderboard(Leaderboards.GLOBAL);
	}

	public void OpenFriendsLeaderboard()
	{
	    CloseLeadeboard(Leaderboards.GLOBAL);
		OpenLeaderboard(Leaderboards.FRIENDS);
	}

	private void CloseLeadeboard(Leaderboards state)
	{
		switch (state)
		{
			case Leaderboards.GLOBAL:
				globalLeaderboard.Close();
				break;
			case Leaderboards.FRIENDS:
				friendsLeaderboard.Close();
				break;
		}
	}
	
	/// <summary>
	/// The button for the open tab is made non-interactable and the other one interactable, so only
	/// a switch to the other tab can be pressed.
	/// </summary>
	private void OpenLeaderboard(Leaderboards state)
	{
		switch (state)
		{
			case Leaderboards.GLOBAL:
				globalLeaderboard.Open(levelData.sceneName);
				globalButton.interactable = false;
				facebookFriensButton.interactable = true;
				break;
			case Leaderboards.FRIENDS:
				friendsLeaderboard.Open(levelData.sceneName);
				globalButton.interactable = true;
				facebookFriensButton.interactable = false;
				break;
		}
	}


}
