/*
 * Shows the top three Facebook friend scores for one round and fills in their profile pictures.
 * When logged in to Facebook, Init builds rows at once from the cached leaderboard. Otherwise it
 * shows the Facebook button and waits for the round leaderboards event. LeaderBoardRecieved
 * accepts only non-empty lists for this scene; it spawns the rows, then matches friend and user
 * pictures by Facebook id. Handlers added in OnEnable are removed in OnDisable. The friend handler
 * also unsubscribes itself after any non-empty list, and the user handler after a matching row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class UILeaderboard : MonoBehaviour
{
	public UITopEntry prefab;
	public RectTransform content;
	public FacebookPosterButton facebookButton;
	/// <summary>
	/// Rows spawned so far, in list order; the first one receives the crown.
	/// </summary>
	List<UITopEntry> UiLeaderboardEntries = new List<UITopEntry>();
	private string sceneName;
	private string levelName;
	private GameManager gameManager;

	void OnEnable()
	{
		FacebookManager.OnUserRetrieveSuccess += FacebookUserRecieved;
		FacebookManager.OnFriendsRetrieveSuccess += FriendsRecieved;
		FacebookManager.OnLoginSuccess += FacebookManager_Event_LoginSuccessful;
	}


	void OnDisable()
	{
		if (gameManager != null && gameManager.amazonManager != null)
		{
			if (gameManager.amazonManager.roundsFacebookLeaderboards != null)
			{
				gameManager.amazonManager.roundsFacebookLeaderboards.OnLeaderboardsRecieved -= LeaderBoardRecieved;
			}
		}
		FacebookManager.OnUserRetrieveSuccess -= FacebookUserRecieved;
		FacebookManager.OnFriendsRetrieveSuccess -= FriendsRecieved;
		FacebookManager.OnLoginSuccess -= FacebookManager_Event_LoginSuccessful;
	}

	public void Init(GameManager gameManager, LevelData levelData)
	{
		this.gameManager = gameManager;
		sceneName = levelData.sceneName;
		levelName = levelData.LevelName;
		if (gameManager.facebook.IsLoggedIn)
		{
			// A missing scene key still calls LeaderBoardRecieved, with an empty list that builds
			// nothing; a null cache skips the call.
			Dictionary<string, List<LeaderboardFBEntry>> loadedLeaders = gameManager.leaderboardsLoader.FacebookLeaderboard();
			List<LeaderboardFBEntry> leaderboardEntries = new List<LeaderboardFBEntry>();
			if (loadedLeaders != null)
			{
				if (loadedLeaders.ContainsKey(sceneName))
				{
					leaderboardEntries = loadedLeaders[sceneName];
				}
				LeaderBoardRecieved(sceneName, leaderboardEntries);
			}

			facebookButton.gameObject.SetActive(false);
		}
		else
		{
			facebookButton.gameObject.SetActive(true);
			facebookButton.Init(gameManager, levelName);
			if (gameManager.amazonManager.roundsFacebookLeaderboards != null)
			{
				gameManager.amazonManager.roundsFacebookLeaderboards.OnLeaderboardsRecieved += LeaderBoardRecieved;
			}
		}

	}

	public void OpenLeaderboard()
	{
		content.gameObject.SetActive(true);
	}

	public void CloseLeaderboard()
	{
		content.gameObject.SetActive(false);
	}

	void CheckIfIExistAndUpdateScore()
	{
		var levelData = gameManager.levelLoader.GetLevelDetailsbySceneName(sceneName);
		if (levelData != null)
		{
			if (gameManager.facebook.IsLoggedIn)
			{
				foreach (var entry in UiLeaderboardEntries)
				{
					if (entry.Entry.FacebookID == gameManager.facebook.FacebookID)
					{
						if (entry.Entry.Score < levelData.playerScore)
						{
							entry.Entry.UpdateScore(levelData.playerScore);
						}
					}

				}
			}
		}

	}

	void InitializeLeaderBoard(List<LeaderboardFBEntry> list)
	{
		// Caps rows at three: 5 entries give 3 rows, 2 give 2.
		int maxCount = 3;
		if (list.Count < maxCount)
		{
			maxCount = list.Count;
		}

		for (int i = 0; i < maxCount; i++)
		{
			SpawnEntry(i, list[i]);
		}

		// First() is the row for list[0]; the only caller reaches here with a non-empty list.
		UITopEntry tab = UiLeaderboardEntries.First();
		tab.EnableCrown();
	}

	void SpawnEntry(int index, LeaderboardFBEntry entry)
	{
		UITopEntry tab = Instantiate(prefab);
		tab.transform.SetParent(content, false);
		var trans = tab.transform as RectTransform;
		// Each new row goes before all existing siblings under content, so entries 0, 1, 2 end up
		// ordered 2, 1, 0.
		trans.SetAsFirstSibling();
		tab.UpdateEntry(index, entry);
		UiLeaderboardEntries.Add(tab);

		ChangeFrame(tab.transform);

	}

	void ChangeFrame(Transform tab)
	{
		var frame = tab.GetComponent<UIRoundLeaderBoardFrame>();
		frame.Init(this.levelName);
	}

	void LeaderBoardRecieved(string scene, List<LeaderboardFBEntry> list)
	{
		if (string.Equals(scene, sceneName))
		{
			if (list != null)
			{
				if (list.Count > 0)
				{
					InitializeLeaderBoard(list);
					// Pictures are applied from friends and user data already fetched; the
					// Facebook events cover data that arrives later.
					FriendsRecieved(gameManager.facebook.FacebookFriends);
					FacebookUserRecieved(gameManager.facebook.FacebookUser);


					// Unsubscribes after the first usable list, so later events don't spawn
					// duplicate rows.
					gameManager.amazonManager.roundsFacebookLeaderboards.OnLeaderboardsRecieved -= LeaderBoardRecieved;
				}
			}

		}
	}


	void FacebookUserRecieved(FacebookUser user)
	{
		foreach (var entry in UiLeaderboardEntries)
		{
			if (entry.Entry.FacebookID == user.Id)
			{
				entry.SetPicture(user.ProfilePicture);
				FacebookManager.OnUserRetrieveSuccess -= FacebookUserRecieved;
			}
		}
	}

	void FriendsRecieved(List<FacebookFriendData> friends)
	{
		if (friends != null)
		{
			if (friends.Count > 0)
			{
				foreach (FacebookFriendData friend in friends)
				{
					if (UiLeaderboardEntries != null)
					{
						if (UiLeaderboardEntries.Count > 0)
						{
							foreach (var entry in UiLeaderboardEntries)
							{
								if (entry.Entry.FacebookID == friend.Id)
								{
									entry.SetPicture(friend.ProfilePicture);
								}
							}
						}
					}


				}

				FacebookManager.OnFriendsRetrieveSuccess -= FriendsRecieved;
			}

		}
	}

	void FacebookManager_Event_LoginSuccessful()
	{
		// Hides the login button once Facebook login succeeds; rows are not rebuilt here.
		facebookButton.gameObject.SetActive(false);
	}

}
