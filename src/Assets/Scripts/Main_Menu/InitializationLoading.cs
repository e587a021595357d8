/*
 * Loading bar that maps a whole percentage to an image fill and can hide itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitializationLoading : MonoBehaviour
{
    public Image fillBar;

    public void Disable()
    {
        gameObject.SetActive(false);
    }

    public void UpdateFillBar(int pct)
    {
        // Dividing by 100f turns the percentage into the 0 to 1 fill range. For example, 45
        // becomes 0.45.
        float fillAmount = pct / 100f;
        fillBar.fillAmount = fillAmount;
    }
}
