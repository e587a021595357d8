/*
 * Drives the player's health bar, head portrait and beast-mode meter from Eve events. Init must
 * run before any events arrive: it stores the GameManager, whose configured beast_bar value scales
 * the meter, and it subscribes the handlers. Health changes are remapped onto a fill band, and the
 * head sprite is picked from that fill. Beast points fill the meter, and a full meter raises
 * ENABLE_BEAST. When a BEAST state event comes back, Update drains the meter over
 * beastModeDuration seconds, then restores the saved health fill and sends ENABLE_OBROTRA. A won
 * or lost game cancels any drain.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHealthAndBeastBar : MonoBehaviour, EventListener
{
    public float beastModeDuration = 8f;
    public Image hitPoints;
    public Image head;
    public Image beastBar;
    public Image beastHead;
    public Sprite normal;
    public Sprite damageOne;
    public Sprite damageTwo;
    public Sprite damageThree;
    public Sprite damageFour;
    /// <summary>
    /// Fill shown after a reset to full health. It is higher than the 0.91 maximum that
    /// UpdateHealth can produce.
    /// </summary>
    private float startPoint = 0.96f;
    private bool decreaseBar = false;
    private bool canBeastBarIncreased = true;
    /// <summary>
    /// Accumulated beast points. The meter's fill is this value divided by the configured beast_bar
    /// value.
    /// </summary>
    private float currentBeastValue;
    /// <summary>
    /// Health fill in the 0.21 to 0.91 band. It is kept so the bar can be restored after beast mode
    /// has shown it full.
    /// </summary>
    private float currentHealth;
    /// <summary>
    /// Seconds left in beast mode while decreaseBar is set.
    /// </summary>
    private float timer;
    private GameManager gameManager;

    private void Update()
    {
        // The timer only advances here, so the drain pauses along with the game.
        if (!GamePlayManager.GameIsPaused && decreaseBar)
        {
            timer -= Time.deltaTime;
            // With the default 8 s duration and 2 s left, the fill is 0.25.
            if (timer > 0f)
                beastBar.fillAmount = timer / beastModeDuration;
            else
            {
                // Beast mode has ended. Empty the meter and rearm the timer. Put back the health
                // fill from before ResetHealth(true) showed it full. Swap back to the normal head.
                decreaseBar = false;
                currentBeastValue = 0f;
                timer = beastModeDuration;
                ResetHealth(false);
                beastHead.enabled = false;
                head.enabled = true;
                Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.ENABLE_OBROTRA));
            }
        }
    }

    private void OnDestroy()
    {
        Eve.CancelListener(this, "UIHealthAndBeastBar");
    }

    public void Init(GameManager gameManager)
    {
        this.gameManager = gameManager;
        // Each handler casts the BaseEvent to the event type it subscribed with.
        Eve.Listen<E_TransformToBeastMode>(StartDecreasingBar, this);
        Eve.Listen<E_ResetHealthBar>(ResetHealth, this);
        Eve.Listen<E_PlayerHealth>(HealthHaveChanged, this);
        Eve.Listen<E_RoundState>(RoundCompleted, this);
        currentHealth = startPoint;
        // In the first tutorial scene the meter never fills.
        if (LoadingManager.ActiveScene == "Tutorial Part 1")
            canBeastBarIncreased = false;
    }

    public void Activate(bool activate)
    {
        gameObject.SetActive(activate);
    }

    public void UpdateHealth(float health)
    {
        // percentEffect equals health, so health is read as 0–100 and mapped onto 0.21–0.91. For
        // example, 50 gives 0.5 * 0.7 + 0.21 = 0.56, which selects damageThree.
        float percentEffect = ((health / 100f) * 100f);
        currentHealth = (percentEffect / 100f) * 0.7f + 0.21f;
        hitPoints.fillAmount = currentHealth;
        UpdateHeadState(currentHealth);
    }

    public void UpdateBeastBar(float beastValue)
    {
        if (canBeastBarIncreased == true)
        {
            // A zero or negative value empties the meter instead of adding to it.
            if (beastValue > 0)
            {
                currentBeastValue += beastValue;
                beastBar.fillAmount = currentBeastValue / gameManager.amazonManager.configHandler.Configuration.beast_bar;
                if (beastBar.fillAmount >= 1f)
                {
                    // When this acts, it hides beastHead, so the check below records readiness
                    // again. If health is at the empty mark, nothing changes, and the ready count
                    // is recorded only the first time the meter fills.
                    TransformToBeastMode();
                    if (beastHead.enabled == false)
                        AnalyticsHelper.CountBeastReady();
                    beastHead.enabled = true;
                    head.enabled = false;
                }
            }
            else
            {
                currentBeastValue = 0f;
                beastBar.fillAmount = 0f;
            }
        }
    }

    private void TransformToBeastMode()
    {
        // 0.21 is the fill for zero health, so beast mode starts only while the player has health
        // left. It shows a full bar, zeroes the points (the meter's fill stays until the next
        // update), reports mission "A9" and raises ENABLE_BEAST.
        if (currentHealth > 0.21f)
        {
            head.enabled = true;
            ResetHealth(true);
            beastHead.enabled = false;
            currentBeastValue = 0f;
            gameManager.missionsLoader.CheckIfMissionIsCompleted("A9");
            Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.ENABLE_BEAST));
            AnalyticsHelper.CountBeastActive();
        }
    }

    /// <summary>
    /// true shows a full bar without changing currentHealth. false redraws the saved currentHealth.
    /// </summary>
    private void ResetHealth(bool state)
    {
        if (state)
        {
            hitPoints.fillAmount = startPoint;
            UpdateHeadState(startPoint);
        }
        else
        {
            hitPoints.fillAmount = currentHealth;
            UpdateHeadState(currentHealth);
        }
    }

    private void UpdateHeadState(float health)
    {
        // Thresholds apply to the fill, not to raw health. For example, 0.8 selects damageOne. At
        // 0.35 or below the sprite is left as it was.
        if (health >= 0.9f)
            head.sprite = normal;
        else if (health > 0.77f)
            head.sprite = damageOne;
        else if (health > 0.63f)
            head.sprite = damageTwo;
        else if (health > 0.49f)
            head.sprite = damageThree;
        else if (health > 0.35f)
            head.sprite = damageFour;
    }

    private void StartDecreasingBar(BaseEvent bEvent)
    {
        var myEvent = (E_TransformToBeastMode)bEvent;
        // Only BEAST starts the drain; the other states are ignored here.
        switch (myEvent.State)
        {
            case OBROTRAState.BEAST:
                decreaseBar = true;
                timer = beastModeDuration;
                break;

            case OBROTRAState.ENABLE_COCK:
                break;

            case OBROTRAState.DISABLE_COCK:
                break;

            case OBROTRAState.ENABLE_ASMUND:
                break;

            case OBROTRAState.DISABLE_ASMUND:
                break;

            default:
                break;
        }
    }

    private void ResetHealth(BaseEvent bEvent)
    {
        var myEvent = (E_ResetHealthBar)bEvent;
        ResetHealth(myEvent.ResetHealth);
    }

    private void HealthHaveChanged(BaseEvent bEvent)
    {
        var myEvent = (E_PlayerHealth)bEvent;
        UpdateHealth(myEvent.Health);
    }

    private void RoundCompleted(BaseEvent bEvent)
    {
        // Both end-of-game branches do the same thing: stop the drain, zero the points, rearm the
        // timer and show the normal head. The meter's fill is not cleared here.
        var myEvent = bEvent as E_RoundState;
        switch (myEvent.State)
        {
            case RoundState.ALL_ENEMIES_DIED:
                break;
            case RoundState.GAME_COMPLETED:

                decreaseBar = false;
                beastHead.enabled = false;
                head.enabled = true;
                currentBeastValue = 0;
                timer = beastModeDuration;
                break;

            case RoundState.GAME_LOST:

                decreaseBar = false;
                beastHead.enabled = false;
                head.enabled = true;
                currentBeastValue = 0;
                timer = beastModeDuration;
                break;

            default:
                break;
        }
    }
}
