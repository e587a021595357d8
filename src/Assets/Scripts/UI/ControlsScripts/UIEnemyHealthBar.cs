/*
 * Shows an enemy health bar as a fill of damage taken. Update hides it two seconds after a hit
 * while the enemy still has more than 20 percent of its health. At or below that share, the bar
 * stays up after a hit.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEnemyHealthBar : MonoBehaviour
{
    public Image enemyHealthBar;

    bool startTimer;
    public float initialHealth;
    public float currentHealth;
    public float timer;
    public float percentageToVanish = 0.2f;
    public float secondsToVanish = 2;

    void Start() {

        // Starts hidden, and each UpdateHealth call shows it again.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Each time the bar is shown, the countdown starts over.
    /// </summary>
    void OnEnable() {
        timer = 0;
        startTimer = false;
    }

    void Update() {
        if (startTimer) {
            timer += Time.deltaTime;

            if (timer > secondsToVanish) {
                gameObject.SetActive(false);
                startTimer = false;
                timer = 0;
            }
        }
    }

    public void InitHealth(float hitPoints) {
        initialHealth = hitPoints;
    }

    public void UpdateHealth(float health) {
        gameObject.SetActive(true);
        currentHealth = health;
        // For example, 50 of 100 is 0.5 and starts the hide countdown, while 10 of 100 is 0.1 and
        // does not. InitHealth must run first so the divisor is set.
        if (currentHealth/initialHealth > percentageToVanish)
        {
            startTimer = true;
        }
        // The fill is the share lost, so 50 of 100 gives 0.5.
        enemyHealthBar.fillAmount = 1f - currentHealth / initialHealth;
    }
}
