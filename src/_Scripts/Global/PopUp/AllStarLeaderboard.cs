/*
 * Fills a content area with one UITopEntry per row of the "Overall" rounds leaderboard, and
 * removes the rows again. Init must supply the GameManager before Open. Open appends without
 * clearing and Close destroys every spawned row, so each Open should be paired with a Close.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllStarLeaderboard : MonoBehaviour
{
    public UITopEntry prefab;
    public RectTransform content;

    private List<UITopEntry> UiLeaderboardEntries = new List<UITopEntry>();

    private GameManager gameManager;

    private const string overall = "Overall";

    public void Init(GameManager gameManager)
    {
        this.gameManager = gameManager;
    }

    public void Open()
    {
        Dictionary<string, List<LeaderboardFBEntry>> results = gameManager.leaderboardsLoader.RoundsLeaderboard();

        if (results != null)
        {
            List<LeaderboardFBEntry> leaderBoard = new List<LeaderboardFBEntry>();

            // A null result or a missing Overall key both produce zero rows.
            if (results.ContainsKey(overall))
            {
                leaderBoard = results[overall];
            }

            for (int i = 0; i < leaderBoard.Count; i++)
            {
                SpawnEntry(i, leaderBoard[i]);
            }
        }
    }

    public void Close()
    {
        for (int i = 0; i < UiLeaderboardEntries.Count; i++)
        {
            Destroy(UiLeaderboardEntries[i].gameObject);
        }

        UiLeaderboardEntries.Clear();
    }

    private void SpawnEntry(int index, LeaderboardFBEntry entry)
    {
        var newEntry = Instantiate(prefab);
        newEntry.transform.SetParent(content, false);

        RectTransform newRectTS = (RectTransform)newEntry.transform;
        // Rows are appended in list order, so row i carries rank index i.
        newRectTS.SetAsLastSibling();

        newEntry.UpdateEntry(index, entry);
        UiLeaderboardEntries.Add(newEntry);
    }
}
