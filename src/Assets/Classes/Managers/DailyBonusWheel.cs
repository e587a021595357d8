/*
 * Runs the daily bonus sequence as a state machine driven by screen taps and animator timing.
 * Begin picks and credits the reward up front, then plays the intro. A tap spins the wheel with
 * LeanTween, the neck animates each time the wheel passes 45 degrees, and the reward panel appears
 * after the spin. A second tap takes back the credited amount and re-credits it through the award
 * animation, then the scene moves on. Init or the inspector must supply manager before Begin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusWheel : MonoBehaviour
{
    #region Constants

    /// <summary>
    /// Total spin rotation in degrees around local z; -3240 is exactly nine turns. SC_SPEED is 45
    /// degrees (one REWARD_ANGLE) short of that, so the two rewards stop 45 degrees apart.
    /// </summary>
    private const int HC_SPEED = -3240;

    private const int SC_SPEED = -3195;

    /// <summary>
    /// Spin duration in seconds, passed to LeanTween.
    /// </summary>
    private const int SPIN_TIMER = 7;

    private const int REWARD_ANGLE = 45;

    /// <summary>
    /// Each update whose rotation value is below this lowers the wing loop pitch by
    /// SPIN_AUDIO_PITCH_MODIFIER. The total drop therefore depends on how many frames the end of
    /// the spin takes.
    /// </summary>
    private const int SPIN_AUDIO_THRESHOLD = -2500;

    private const float SPIN_AUDIO_PITCH_MODIFIER = 0.001f;

    private const string NEXT_STEP_ANIMATION_TRIGGER = "Advance";

    #endregion

    #region Public Properties

    public Transform wheel;

    public Image rewardImage;

    public Image spriteHC;

    public Image spriteSC;

    public AwardAnimation awardAnimator;

    public GameManager manager;

    public AudioSource wingLoopAudio;

    public AudioSource spinAudio;

    public AudioSource rewardAudio;

    public AnimationCurve curve;

    public GameObject realNeck;

    public GameObject neck;

    public GameObject fakeHead;

    #endregion Public Properties

    #region Private Enums

    private enum State
    {
        INTRO,
        SPIN_TAP,
        SPINNING,
        REWARD,
        REWARD_TAP,
        OUTRO,
        COLLECTION_TAP,
        END
    }

    #endregion Private Enums

    #region Private Properties

    private State state;

    private bool isHC;

    private int amount;

    private float speed;

    /// <summary>
    /// AnimateBeak moves the neck to finalPosition and back to initialPosition, not to wherever it
    /// started.
    /// </summary>
    private Vector2 initialPosition = new Vector2(66, 300);

    private Vector2 finalPosition = new Vector2(100, 310);

    /// <summary>
    /// Degrees the neck tilts around z on the way out; it turns back by the same amount.
    /// </summary>
    private int rotationDifference = -31;

    private UITitleScreenPanel titleScreenPanel;

    private Animator animator;

    private Button screenTap;

    /// <summary>
    /// Rotation value at the last beak trigger; 0 means not yet set.
    /// </summary>
    private float previousValue;

    private bool beakAnimating;

    /// <summary>
    /// Holds the time of the last beak trigger between updates, and briefly the elapsed time since
    /// then.
    /// </summary>
    private float spinDeltaTime;

    #endregion

    /// <summary>
    /// True only after the second main-menu tutorial part has been shown and the game loader
    /// reports a bonus as available.
    /// </summary>
    public bool IsAvailable
    {
        get
        {
            return manager.tutorialLoader.TutorialData.hasShowedMainMenuTutorialPart2 && manager.gameLoader.GetDailyBonusAvailable();
        }
    }

    #region MonoBehaviour

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        animator = transform.GetComponent<Animator>();
        screenTap = transform.GetComponent<Button>();
    }

    #endregion

    #region Private Methods

    public void Init(GameManager gameManager)
    {
        manager = gameManager;
    }

    /// <summary>
    /// The reward is chosen and credited before the intro plays. Taps stay disabled until the
    /// length of the current animator state has elapsed.
    /// </summary>
    public void Begin(UITitleScreenPanel titlePanel)
    {
        gameObject.SetActive(true);
        state = State.INTRO;

        EventBuilder.Build(ScreenNames.IS.DAILY_BONUS);
        titlePanel.ClearUI();
        ToggleClick(false);
        SelectReward();
        OnAnimationComplete(() =>
        {
            wingLoopAudio.Play();
            state = State.SPIN_TAP;
            ToggleClick(true);
        });
    }

    /// <summary>
    /// Acts on the current state, then always disables taps. States that expect another tap
    /// re-enable them when their animation ends.
    /// </summary>
    public void Click()
    {
        switch (state)
        {
            case State.SPIN_TAP:
                SpinWheel();
                break;
            case State.REWARD_TAP:
                GiveReward();
                break;
            case State.COLLECTION_TAP:
                break;
        }

        ToggleClick(false);
    }

    private void SpinWheel()
    {
        if (isHC)
        {
            speed = HC_SPEED;
        }
        else
        {
            speed = SC_SPEED;
        }

        spinAudio.Play();
        spinDeltaTime = Time.time;

        ToggleFakeHead(true);

        LeanTween.rotateAroundLocal(wheel.gameObject, new Vector3(0, 0, 1), speed, SPIN_TIMER)
            .setEase(LeanTweenType.easeOutCirc)
            .setOnUpdate((float rotation) =>
            {
                UpdateWheel(rotation);
            })
            .setOnComplete((object o) =>
            {
                OnSpinComplete();
            });

        state = State.SPINNING;
    }

    /// <summary>
    /// Triggers a beak animation each time the rotation has moved more than REWARD_ANGLE since the
    /// last trigger, passing the seconds since that trigger. For example, if 0.2 s has passed, the
    /// neck goes out and back over 0.1 s each.
    /// </summary>
    private void UpdateWheel(float rotation)
    {
        // Zero marks unset, so the first update only records the baseline and its difference is
        // zero.
        if(previousValue == 0)
        {
            previousValue = rotation;
        }

        var newValue = Mathf.Abs(previousValue - rotation);

        if (newValue > REWARD_ANGLE)
        {
            spinDeltaTime = Time.time - spinDeltaTime;
            AnimateBeak(spinDeltaTime);
            spinDeltaTime = Time.time;
            previousValue = rotation;
        }

        if (rotation < SPIN_AUDIO_THRESHOLD)
        {
            wingLoopAudio.pitch -= SPIN_AUDIO_PITCH_MODIFIER;
        }
    }

    /// <summary>
    /// Swaps the real neck back in, then after one second stops the wing loop and shows the reward
    /// panel.
    /// </summary>
    private void OnSpinComplete()
    {
        spinAudio.Stop();
        ToggleFakeHead(false);

        DoTimer(1, () =>
            {
                wingLoopAudio.Stop();
                GetReward();
            }
        );
    }

    /// <summary>
    /// Subtracts the amount credited in SelectReward so the award animation can add it back in
    /// visible steps; the net change over the sequence is the selected amount. After 0.5 s the
    /// outro starts, and once its state length has passed, the sound plays and delivery begins a
    /// second later.
    /// </summary>
    private void GiveReward()
    {
        UpdateCurrency(-amount);
        HCSystem.Show();

        StartCoroutine(WaitFor(0.5f, () =>
        {
            state = State.OUTRO;
            animator.SetTrigger(NEXT_STEP_ANIMATION_TRIGGER);

            OnAnimationComplete(() =>
            {
                rewardAudio.Play();

                state = State.COLLECTION_TAP;
                // Taps stay off from here on; delivery and End run on timers, so Click's
                // COLLECTION_TAP case does nothing.
                ToggleClick(false);

                DoTimer(1, () =>
                {
                    DeliverReward();
                });
            });
        }));
    }

    private void GetReward()
    {
        if (isHC)
        {
            rewardImage.sprite = spriteHC.sprite;
        }
        else
        {
            rewardImage.sprite = spriteSC.sprite;
        }

        state = State.REWARD;
        animator.SetTrigger(NEXT_STEP_ANIMATION_TRIGGER);

        OnAnimationComplete(() =>
        {
            state = State.REWARD_TAP;
            ToggleClick(true);
        });
    }

    /// <summary>
    /// rand is 0..99, and hard currency wins when it is below hc_drop_rate_pct: a rate of 10 gives
    /// a 10 percent chance, 0 never wins, and 100 or more always wins. rand2 is 1..4, because
    /// integer Random.Range excludes its upper bound, and it selects one of four configured
    /// amounts. The amount is credited and the collection is recorded here, before any spin.
    /// </summary>
    private void SelectReward()
    {
        int hcRate = manager.amazonManager.configHandler.Configuration.hc_drop_rate_pct;
        int rand = Random.Range(0, 100);
        int rand2 = Random.Range(1, 5);

        if (rand < hcRate) // HC won
        {
            isHC = true;
            awardAnimator.gameObjectName += "Hard Currency";
            awardAnimator.gameObject.SetActive(true);

            switch (rand2)
            {
                case 1:
                    amount = manager.amazonManager.configHandler.Configuration.daily_bonus_hc_reward1;
                    break;
                case 2:
                    amount = manager.amazonManager.configHandler.Configuration.daily_bonus_hc_reward2;
                    break;
                case 3:
                    amount = manager.amazonManager.configHandler.Configuration.daily_bonus_hc_reward3;
                    break;
                case 4:
                    amount = manager.amazonManager.configHandler.Configuration.daily_bonus_hc_reward4;
                    break;
            }

            UpdateCurrency(amount);
            // Only the hard-currency branch also calls GameDataSave after recording the
            // collection.
            manager.gameLoader.SaveDailyBonusCollection();
            manager.gameLoader.GameDataSave();

            EventBuilder.Build(
                AdCategories.IS.DAILY_BONUS,
                AdActions.IS.DAILY_BONUS_HARD_EARN,
                AdLabels.IS.HARD_SOURCE,
                AdValues.IS.CURRENCY,
                new Dictionary<string, object>
                {
                    { "currency", amount.ToString() }
                });
        }
        else
        {
            awardAnimator.gameObjectName += "Illumi";
            awardAnimator.gameObject.SetActive(true);

            switch (rand2)
            {
                case 1:
                    amount = manager.amazonManager.configHandler.Configuration.daily_bonus_sc_reward1;
                    break;
                case 2:
                    amount = manager.amazonManager.configHandler.Configuration.daily_bonus_sc_reward2;
                    break;
                case 3:
                    amount = manager.amazonManager.configHandler.Configuration.daily_bonus_sc_reward3;
                    break;
                case 4:
                    amount = manager.amazonManager.configHandler.Configuration.daily_bonus_sc_reward4;
                    break;
            }

            UpdateCurrency(amount);

            manager.gameLoader.SaveDailyBonusCollection();

            EventBuilder.Build(
                AdCategories.IS.DAILY_BONUS,
                AdActions.IS.DAILY_BONUS_SOFT_EARN,
                AdLabels.IS.SOFT_SOURCE,
                AdValues.IS.CURRENCY,
                new Dictionary<string, object>
                {
                    { "currency", amount.ToString() }
                });
        }
    }

    /// <summary>
    /// Hides the currency display and plays the final animation. It then loads the main menu unless
    /// NotificationNavigationStarter.Navigate returns true.
    /// </summary>
    private void End()
    {
        HCSystem.Hide();
        state = State.END;
        animator.SetTrigger(NEXT_STEP_ANIMATION_TRIGGER);

        OnAnimationComplete(() =>
        {
            if(!NotificationNavigationStarter.Navigate())
                LoadingManager.LoadScene("Main Menu");
        });
    }

    /// <summary>
    /// Animates at most 20 items; each unit event credits 1 and the completion event credits the
    /// rest. For example, amount 50 animates 20 items and then adds 30, while amount 8 animates 8
    /// items and then adds 0.
    /// </summary>
    private void DeliverReward()
    {
        awardAnimator.Event_Unit_Animation_Completed += () =>
        {
            UpdateCurrency(1);
        };

        awardAnimator.Event_Animation_Completed += () =>
        {
            UpdateCurrency(amount - Mathf.Min(amount, 20));
            End();
        };

        Image img = (isHC) ? spriteHC : spriteSC;
        int reward = (amount > 20) ? 20 : amount;

        awardAnimator.AnimateCustomCredit(reward, awardAnimator.transform.position, img);
    }

    private void ToggleClick(bool isOn)
    {
        screenTap.interactable = isOn;
    }

    private void DoTimer(float time, System.Action action)
    {
        StartCoroutine(WaitFor(time, action));
    }

    /// <summary>
    /// Reads the length of the layer-0 state that is current at call time, once; later state
    /// changes don't alter the wait.
    /// </summary>
    private void OnAnimationComplete(System.Action action)
    {
        DoTimer(animator.GetCurrentAnimatorStateInfo(0).length, action);
    }

    /// <summary>
    /// Routes to hard currency, or to Illumi plus a collected event, based on the isHC value chosen
    /// in SelectReward. Negative amounts take the same path.
    /// </summary>
    private void UpdateCurrency(int amount)
    {
        if (isHC)
        {
            HCSystem.CreditHC(amount);
        }
        else
        {
            manager.gameLoader.IllumiTopUp(amount);
            Eve.TriggerEvent(new E_PlayerCollectedIllumi(amount));
        }
    }

    /// <summary>
    /// Ignored while a previous beak animation is running. It moves the neck out and back and tilts
    /// it by rotationDifference and back, each leg taking time/2; beakAnimating clears only when
    /// the return tilt ends.
    /// </summary>
    private void AnimateBeak(float time)
    {
        if(beakAnimating)
        {
            return;
        }

        beakAnimating = true;
        LeanTween.moveLocal(neck, finalPosition, time/2)
            .setEase(LeanTweenType.linear)
            .setOnComplete((object o1) =>
            {
                LeanTween.moveLocal(neck, initialPosition, time/2)
                    .setEase(LeanTweenType.linear);
            });

        LeanTween.rotateAroundLocal(neck, Vector3.forward, rotationDifference, time/2)
            .setEase(LeanTweenType.linear)
            .setOnComplete((object o1) =>
            {
                LeanTween.rotateAroundLocal(neck, Vector3.forward, -rotationDifference, time / 2)
                    .setEase(LeanTweenType.linear)
                    .setOnComplete((object o2) =>
                    {
                        beakAnimating = false;
                    });
            });
    }

    /// <summary>
    /// During the spin, the fake head replaces realNeck; the beak animation moves neck, which is a
    /// separate object.
    /// </summary>
    private void ToggleFakeHead(bool isActive)
    {
        realNeck.SetActive(!isActive);
        fakeHead.SetActive(isActive);
    }

    /// <summary>
    /// Runs the action once after time seconds. Being a coroutine, it stops without running the
    /// action if this object is deactivated or destroyed first.
    /// </summary>
    private IEnumerator WaitFor(float time, System.Action action)
    {
        yield return new WaitForSeconds(time);
        action();
        action = null;
    }

    /// <summary>
    /// Plays the clip, then restarts itself after clip.length seconds as long as state still equals
    /// stateCondition.
    /// </summary>
    private IEnumerator PlayFXLoop(AudioClip clip, State stateCondition){
        manager.soundManager.PlayFXSound(clip, true);
        yield return new WaitForSeconds(clip.length);

        if(state == stateCondition)
        {
            StartCoroutine(PlayFXLoop(clip, stateCondition));
        }
    }

    #endregion
}
