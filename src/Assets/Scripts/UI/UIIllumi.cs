/*
 * Shows the player's illumi total and counts it up as illumi is collected. OnEnable reads the
 * stored total from the GameManager's game data into both the shown and the target value. Each
 * collect event raises the target and restarts the count-up timer. Update then eases the shown
 * value toward the target over accelerateTime seconds.
 */
using UnityEngine;
using TMPro;
using UnityStandardAssets.CrossPlatformInput;

public class UIIllumi : MonoBehaviour, EventListener
{
    public TextMeshProUGUI illumisText;
    public float accelerateTime = 3f;

    private bool increaseIllumi;
    private float timePassed;
    private float currentIllumi;
    private float targetIllumi;

    private void Awake()
    {
        // This is subscribed in Awake, so events that arrive while the object is disabled still
        // add to the target. OnEnable then resets both values from the game data.
        Eve.Listen<E_PlayerCollectedIllumi>(IllumiCollected, this);
    }

    private void OnEnable()
    {
        currentIllumi = targetIllumi = PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameData.currentIllumi;
        illumisText.text = currentIllumi.ToString("F0");
    }

    private void Update()
    {
        if (increaseIllumi)
        {
            if (currentIllumi < targetIllumi)
            {
                timePassed += Time.deltaTime;
                // The Lerp starts from the current shown value with a growing fraction, so each
                // frame covers more of the remaining gap. Once timePassed reaches accelerateTime
                // the fraction is 1, which lands exactly on the target and ends the count.
                currentIllumi = Mathf.Lerp(currentIllumi, targetIllumi, timePassed / accelerateTime);
                illumisText.text = currentIllumi.ToString("F0");
            }
            else
            {
                illumisText.text = targetIllumi.ToString("F0");
                increaseIllumi = false;
            }
        }
    }

    private void OnDestroy()
    {
        Eve.CancelListener(this, "UIIllumi");
    }

    private void IllumiCollected(BaseEvent bEvent)
    {
        var myEvent = bEvent as E_PlayerCollectedIllumi;
        increaseIllumi = true;
        // The timer restarts so a new pickup eases on from whatever value is currently shown.
        timePassed = 0;
        targetIllumi += myEvent.IllumiAmount;
    }

    private void UpdateIllumi(BaseEvent bEvent)
    {
        var myEvent = bEvent as E_UpdateIllumi;
        currentIllumi = targetIllumi = myEvent.IllumiAmount;
        illumisText.text = currentIllumi.ToString("F0");
    }
}
