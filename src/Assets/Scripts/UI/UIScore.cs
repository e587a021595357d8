/*
 * Keeps a running score and mirrors it into a text label after every change.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScore : MonoBehaviour 
{
    public Text scoreText;
    private int score;

    public void IncreaseScore(float damage, float comboCounter)
    {
        // The product is truncated toward zero before it is added. For example, 12.5 damage × 1.5
        // combo = 18.75, which adds 18.
        score += (int)(damage * comboCounter);
        UpdateUI();
    }

    public int GetScore()
    {
        return score;
    }

    public void ResetScore()
    {
        score = 0;
        UpdateUI();
    }

    public void ActivateScore(bool activate)
    {
        gameObject.SetActive(activate);
    }

    private void UpdateUI()
    {
        scoreText.text = score.ToString();
    }
}
