/*
 * Keeps the list of chosen enemies with a count for each name and matching UI rows in a scrolling
 * list. AddEntry and RemoveEntry update the data list and the rows together. Adding or removing a
 * row changes the content height by 100 at the end of the frame and scrolls to keep the changed
 * row in view. Rows are matched to entries by name, so each name has at most one entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemySelection : MonoBehaviour
{
    /// <summary>
    /// Height in pixels each row adds to the scroll content.
    /// </summary>
    const int entrySize = 100;
    public UIEnemyEntry enemyEntryPrefab;
    public RectTransform viewPort;
    public RectTransform content;
    public Scrollbar scrollBar;   

    List<EnemyEntry> enemies = new List<EnemyEntry>();
    List<UIEnemyEntry> _selectedEnemies = new List<UIEnemyEntry>();

    public List<EnemyEntry> GetEnemyList{
        get{ return enemies; }
    }

    public void AddEntry(string enemyName) {
        // An unknown name creates an entry with count 1 and a row. A known name only raises the
        // count and refreshes the row.
        EnemyEntry entry = enemies.Find(item => item.Name == enemyName);

        if (entry == null) {
            entry = new EnemyEntry(enemyName, 1);
            enemies.Add(entry);
            AddUITab(entry);
        } else {
            entry.IncreaseCount();

            UpdateUI(entry);
        }
    }

    public void RemoveEntry(string enemyName) {
        EnemyEntry entry = enemies.Find(item => item.Name == enemyName);

        if (entry != null) {
            // DecreaseCount returns the count from before the decrement. A return of 1 means it
            // has just reached 0. For example, 2 returns 2 and keeps the row, while 1 returns 1
            // and removes it.
            int temp = entry.DecreaseCount();

            // The row is refreshed before removal, so it briefly shows 0 before it is destroyed.
            UpdateUI(entry);

            if (temp == 1) {
                RemoveTab(entry);
                enemies.Remove(entry);
            }
        }
    }

    /// <summary>
    /// Destroys every row and resets the content size and scroll position along with both lists.
    /// </summary>
    public void ClearList() {
        foreach (UIEnemyEntry item in _selectedEnemies) {
            Destroy(item.gameObject);
        }
        content.sizeDelta = Vector2.zero;
        content.anchoredPosition = Vector2.zero;

        _selectedEnemies.Clear();
        enemies.Clear();
    }

    void AddUITab(EnemyEntry newEntry) {
        UIEnemyEntry entry = Instantiate(enemyEntryPrefab);

        entry.UpdateEntry(newEntry.Name, newEntry.Count);
        // Passing false keeps the prefab's local layout values instead of keeping its world
        // position under the new parent.
        entry.transform.SetParent(content, false);

        _selectedEnemies.Add(entry);

        // The height change waits for the end of the frame, after the new row is in the layout.
        StartCoroutine(WaitEndOfFrame(true));
    }

    void RemoveTab(EnemyEntry newEntry) {
        // Relies on the row's EnemyName matching the entry name. With no match, entry is null and
        // the Destroy line throws.
        UIEnemyEntry entry = _selectedEnemies.Find(item => item.EnemyName == newEntry.Name);
        _selectedEnemies.Remove(entry);
        Destroy(entry.gameObject);
        StartCoroutine(WaitEndOfFrame(false));
    }

    void UpdateUI(EnemyEntry newEntry) {
        UIEnemyEntry entry = _selectedEnemies.Find(item => item.EnemyName == newEntry.Name);

        entry.UpdateCount(newEntry.Count);
    }

    /// <summary>
    /// Adds or removes one row's height. When the scrollbar is showing, it sets the scrollbar to 0
    /// on add or 1 on remove and moves the content by one row to match.
    /// </summary>
    IEnumerator WaitEndOfFrame(bool added) {
        yield return new WaitForEndOfFrame();

        //  ADD AN ADDITION TO SIZE
        if (added) {
            Vector2 temp = content.sizeDelta;
            temp.y += entrySize;
            content.sizeDelta = temp;

            if (scrollBar.gameObject.activeSelf) {
                scrollBar.value = 0;
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, content.anchoredPosition.y + entrySize);
            }
        }
        //  REMOVE FROM SIZE
        else {
            Vector2 temp = content.sizeDelta;
            temp.y -= entrySize;
            content.sizeDelta = temp;

            if (scrollBar.gameObject.activeSelf) {
                scrollBar.value = 1;
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, content.anchoredPosition.y - entrySize);
            }
        }
       
        // Forces the layout to rebuild now, so the size change takes effect this frame.
        Canvas.ForceUpdateCanvases();
    }
}

/// <summary>
/// One enemy name with a count of how many times it was chosen.
/// </summary>
public class EnemyEntry
{
    int _count;
    string _name;

    public EnemyEntry(string Name, int count) {
        _name = Name;
        _count = count;
    }

    public int Count
    {
        get { return _count; }
    }

    public string Name
    {
        get { return _name; }
    }

    public void IncreaseCount() {
        _count++;
    }

    public int DecreaseCount() {
        // Post-decrement returns the old count. For example, a count of 3 returns 3 and leaves 2.
        return _count--;
    }

    public void SetCount(int number) {
        _count = number;
    }

    public void ResetCount() {
        _count = 0;
    }
}
