/*
 * Keeps a best-score leaderboard keyed by FacebookID, with one spawned UI row per entry. A new
 * player adds a row and 100 units of content height, and a known player's score is only ever
 * raised. After each update the list is sorted by descending score and rows are refilled by
 * position, so row i shows rank i.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class LeaderBoard : MonoBehaviour
{
    private const int entrySize = 100;
    public UITopEntry leaderBoardEntryPrefab;
    public RectTransform content;

    public List<UITopEntry> leaderboardEntries = new List<UITopEntry>();

    private List<LeaderboardFBEntry> leaderboard = new List<LeaderboardFBEntry>();

    public void InitializeLeaderBoard(List<LeaderboardFBEntry> list)
    {
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                SpawnEntry(i, list[i]);
            }
        }
    }

    public void UpdateLeaderboard(LeaderboardFBEntry newEntry)
    {
        // Entries match by FacebookID only. A lower or equal new score leaves the stored entry
        // unchanged.
        LeaderboardFBEntry entry = leaderboard.Find(item => item.FacebookID == newEntry.FacebookID);

        if (entry != null)
        {
            if (newEntry.Score > entry.Score)
            {
                entry.UpdateScore(newEntry.Score);
            }
        }
        else
        {
            SpawnEntry(leaderboard.Count, newEntry);
        }

        // OrderBy is stable, so tied scores keep their earlier order. Example: with A at 50 and B
        // at 30, B posting 70 raises B to 70, and sorting gives B then A.
        var sortedEntry = from item in leaderboard orderby item.Score descending select item;
        leaderboard = sortedEntry.ToList();

        UpdateTopPlayers(leaderboard);
    }

    public void UpdateTopPlayers(List<LeaderboardFBEntry> entries)
    {
        if (entries != null)
        {
            for (int i = 0; i < leaderboardEntries.Count; i++)
            {
                // Rows beyond the entry count are hidden, and this loop never calls
                // SetActive(true) on them.
                if (i < entries.Count)
                {
                    leaderboardEntries[i].UpdateEntry(i, entries[i]);
                }
                else
                {
                    leaderboardEntries[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < leaderboardEntries.Count; i++)
            {
                leaderboardEntries[i].gameObject.SetActive(false);
            }
        }
    }

    private void SpawnEntry(int index, LeaderboardFBEntry entry)
    {
        var newEntry = Instantiate(leaderBoardEntryPrefab);
        newEntry.transform.SetParent(content, false);

        Vector2 newSize = content.sizeDelta;
        // Each spawned row adds entrySize to the content height, and nothing here shrinks it.
        newSize.y += entrySize;
        content.sizeDelta = newSize;

        RectTransform newRectTS = (RectTransform) newEntry.transform;
        newRectTS.SetSiblingIndex(index);

        leaderboard.Add(entry);
        leaderboardEntries.Add(newEntry);
    }
}
