/*
 * Shows the round-complete reward read from configuration. After delay seconds it credits the
 * reward, plays the award animation and counts the shown number down to zero. Awake reads the
 * amount and displays it. Start waits, adds the currency, raises E_PlayerCollectedIllumi and
 * resets the analytics counter. Update animates the text only once giveReward is set.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class LevelCompleteReward : MonoBehaviour
{
    public TextMeshProUGUI textComponent;

    public float delay = 0.3f;
    public float duration = 3f;
    public AwardAnimation awardAnimation;

    private int reward;

    private float currentIllumi;

    private bool giveReward;
    private float timer;

    void Awake()
    {
        reward = PrefabMonoSingleton<GameManager>.Instance.amazonManager.configHandler.Configuration.round_complete_illumi_reward;
        textComponent.text = reward.ToString();
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(delay);

        giveReward = true;
        currentIllumi = reward;
        awardAnimation.AnimateCredit(10, transform.position);
        PrefabMonoSingleton<GameManager>.Instance.gameLoader.IllumiTopUp(reward);
        Eve.TriggerEvent(new E_PlayerCollectedIllumi(reward));
        AnalyticsHelper.ResetIllumiCounter();

    }

    void Update()
    {

        if (giveReward)
        {

            // Lerp starts from the current value, not the reward, with a fraction that keeps
            // growing, so the number falls fast at first. For reward 100 and duration 3, a first
            // frame at 0.1 s gives fraction 0.033 and a value of about 96.7. Once timer reaches
            // duration, Lerp clamps the fraction to 1 and returns exactly 0, which ends the
            // countdown.
            timer += Time.deltaTime;
            float fraction = timer / duration;
            currentIllumi = Mathf.Lerp(currentIllumi, 0, fraction);
            Render();

            if (currentIllumi == 0)
            {
                timer = 0;
                giveReward = false;

            }
        }
    }

    private void Render()
    {
        textComponent.text = Mathf.RoundToInt(currentIllumi).ToString();
    }
}
