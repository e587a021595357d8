/*
 * Drives the timed free-currency card. Init loads the next claim time from saved game data and
 * shows either the countdown or the claim state. Update refreshes the countdown every frame and
 * switches to the claim state once that time has passed. Action pays the configured reward, moves
 * the next claim time forward by the configured number of hours and saves it, then returns the
 * card to its countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIFreeIllumiDeal : UIDeal
{
    /// <summary>
    /// UTC instant from which the reward may be claimed; it is always compared against
    /// DateTime.UtcNow.
    /// </summary>
    public DateTime illumiFreetime;
    public Image counterImage;
    public Text counterText;
    public Text illumiReward;
    public Text illumiRewardClaim;
    public GameObject timerOnState;
    public GameObject claimState;

    private TimeSpan remainingTime;
    private AwardAnimation awardAnimation;

    void Update()
    {
        remainingTime = DateManager.RemainingTime(illumiFreetime);
        // TimeSpan.Hours is the 0 to 23 component, so whole days are not shown. Values are not
        // zero-padded: 1 h 5 min 9 s shows as 1:5:9.
        counterText.text = string.Format("{0}:{1}:{2}", remainingTime.Hours, remainingTime.Minutes, remainingTime.Seconds);

        // Update only ever switches to the claim state; switching back to the countdown happens in
        // Action.
        if (System.DateTime.UtcNow >= illumiFreetime)
        {
            timerOnState.gameObject.SetActive(false);
            claimState.gameObject.SetActive(true);
        }
    }

    public override void Init(UIMegaDealsManager megadealManager, MainMenuManager mainMenuManager, UIMegaDealsManager.MegaDealsID id)
    {
        base.Init(megadealManager, mainMenuManager, id);
        awardAnimation = GetComponent<AwardAnimation>();
        illumiFreetime = mainMenuManager.GameManager.gameLoader.GameData.freeIllumiDateTime;
        illumiReward.text = illumiRewardClaim.text = mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_free_currency_reward.ToString();

        if (System.DateTime.UtcNow < illumiFreetime)
        {
            timerOnState.gameObject.SetActive(true);
            claimState.gameObject.SetActive(false);
        }
        else
        {
            timerOnState.gameObject.SetActive(false);
            claimState.gameObject.SetActive(true);
        }
    }
    public override void Action()
    {
        // Example: with a frequency of 4 hours, claiming at 10:00 UTC sets the next claim to 14:00
        // UTC, both here and in saved game data.
        illumiFreetime = TopUpFreeIllumiDeal();

        mainMenuManager.GameManager.gameLoader.IllumiTopUp(mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_free_currency_reward);
        Eve.TriggerEvent(new E_PlayerCollectedIllumi(mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_free_currency_reward));

        awardAnimation.AnimateCredit(10, this.transform.position);
        mainMenuManager.NotificationManager.UpdateNotifications(NotificationManager.NotificationsID.FREE_ILLUMI);

        // When userHandler is null the online save is skipped, while the local time update in
        // TopUpFreeIllumiDeal has already run.
        if(mainMenuManager.GameManager.amazonManager.userHandler != null)
        {
            mainMenuManager.GameManager.amazonManager.userHandler.SaveUserDataOnline();
        }

        timerOnState.gameObject.SetActive(true);
        claimState.gameObject.SetActive(false);

        LogAnalytics();
    }

    private DateTime TopUpFreeIllumiDeal()
    { 
        int hours = mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_free_currency_frequency_hours;
        DateTime dt = System.DateTime.UtcNow.AddHours(hours);
        mainMenuManager.GameManager.gameLoader.UpdateFreeIllumiDealTime(dt);

        return dt;
    }

    private void LogAnalytics()
    {
        EventBuilder.Build(AdCategories.IS.OFFERS_MM, AdActions.IS.FREE_CURRENCY_TIMED);
        EventBuilder.Build(AdCategories.IS.OFFERS_MM, AdActions.IS.FREE_CURRENCY_TIMED_EARN, AdLabels.IS.SOFT_SOURCE, AdValues.IS.CURRENCY, new System.Collections.Generic.Dictionary<string, object>() { { "currency", mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_free_currency_reward.ToString() } });

    }
}
