using UnityEngine;
using UnityEngine.UI;

//A row of the arena's enemy list: the enemy and how many of it fight
public class UIEnemyEntry : MonoBehaviour
{
    public Text enemyNameText;
    public Text countText;

    private string enemyName;

    public string EnemyName
    {
        get { return enemyName; }
    }

    public void UpdateEntry(string name, int count)
    {
        enemyName = name;
        enemyNameText.text = name;
        UpdateCount(count);
    }

    public void UpdateCount(int count)
    {
        countText.text = "x" + count;
    }
}
