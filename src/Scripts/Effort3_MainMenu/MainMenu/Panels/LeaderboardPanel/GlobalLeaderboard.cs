/*
 * Shows the global leaderboard for one scene, spawning one UITopEntry row per entry from the
 * loader's rounds leaderboard dictionary. Open builds the rows and shows the panel, and Close
 * destroys them and hides it, so each Open after a Close rebuilds from current data. Init must
 * supply the GameManager before Open.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalLeaderboard : MonoBehaviour
{

	public UITopEntry       prefab;
	public RectTransform    content;

	private string          sceneName;
	private GameManager     gameManager;


	private List<UITopEntry> UiLeaderboardEntries = new List<UITopEntry>();

    public void Init(GameManager gameManager)
    {
        this.gameManager = gameManager;
    }

	/// <summary>
	/// A null dictionary or a missing scene key still shows the panel, just with no rows.
	/// </summary>
	public void Open(string sceneName)
	{
		this.sceneName = sceneName;

		var data = gameManager.leaderboardsLoader.RoundsLeaderboard();
		if (data != null)
		{
			List<LeaderboardFBEntry> list = new List<LeaderboardFBEntry>();
			if (data.ContainsKey(sceneName))
			{
				list = data[sceneName];
			}

			for (int i = 0; i < list.Count; i++)
			{
				SpawnEntry(i, list[i]);
			}
		}
	    
		gameObject.SetActive(true);
	}

	public void Close()
	{
		for (int i = 0; i < UiLeaderboardEntries.Count; i++)
		{
			Destroy(UiLeaderboardEntries[i].gameObject);
		}
		UiLeaderboardEntries.Clear();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The prefab must carry UIRoundLeaderBoardFrame, because frame.Init is called here with no
	/// null check, unlike in the friends leaderboard.
	/// </summary>
	private void SpawnEntry(int index, LeaderboardFBEntry entry)
	{
		UITopEntry spawnedEntry = Instantiate<UITopEntry>(prefab);
		spawnedEntry.transform.SetParent(content, false);

		RectTransform rect = spawnedEntry.transform as RectTransform;
		rect.SetAsLastSibling();

		spawnedEntry.UpdateEntry(index, entry);
		UiLeaderboardEntries.Add(spawnedEntry);

		UIRoundLeaderBoardFrame frame = spawnedEntry.GetComponent<UIRoundLeaderBoardFrame>();
		frame.Init(sceneName);
	}
}
