/*
 * Fills one high-score row with a score and a rank label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIArenaPlayerHighScore : MonoBehaviour 
{
    public Text playerScore;
    public Text playerPosition;

    public void SetPlayerHighScore(int score, int index)
    {
        playerScore.text = score.ToString();
        // An index of 0 shows only "#". Any other value is appended, so 3 shows "#3".
        if (index != 0)
            playerPosition.text = "#" + index.ToString();
        else
            playerPosition.text = "#";
    }
}
