/*
 * Shows a boss's name and health as a fill image that is scaled against the hit points given at
 * setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBossHealthBar : PopUp
{
    public Text bossName;
    public Image health;

    float initialHealth;

    public void Activate(bool activate) {
        gameObject.SetActive(activate);
    }
    /// <summary>
    /// Must run before UpdateHealth, because the hit points given here become the divisor there.
    /// </summary>
    public void SetBossName(string Name,float hitPoints) {
        bossName.text = Name;
        initialHealth=hitPoints;
    }

    public void UpdateHealth(float hp) {
        // The fill shows the share already lost. For example, 75 of 100 hit points gives a fill of
        // 0.25.
        health.fillAmount = 1f - hp / initialHealth;
    }
}
