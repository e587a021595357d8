/*
 * Shows a mega-deal tile where the player watches a rewarded ad for a configured currency reward,
 * then waits out a cooldown. Init reads the reward amount and the stored next-allowed UTC time,
 * and shows either the countdown or the claim state. Update refreshes the countdown each frame and
 * switches to the claim state once that time passes. Action checks connectivity and ad
 * availability, and only the ad's success callback runs RewardPlayer, which stores a new cooldown,
 * grants the currency and returns to the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIWatchVideoDeal : UIDeal {

    public Text reward;
    public Text rewardClaim;
    public Text counterText;
    /// <summary>
    /// A UTC moment compared against DateTime.UtcNow; claiming is allowed from this time on.
    /// </summary>
    public DateTime watchVideoWaitTime;
    public GameObject timerOnState;
    public GameObject claimState;

    private int _reward;
    private TimeSpan remainingTime;
    private AwardAnimation awardAnimation;

    void Update()
    {
        remainingTime = DateManager.RemainingTime(watchVideoWaitTime);
        // Fields are not zero-padded, so 2h 5m 9s shows as "2:5:9".
        counterText.text = string.Format("{0}:{1}:{2}", remainingTime.Hours, remainingTime.Minutes.ToString(string.Empty), remainingTime.Seconds);

        // This only moves timer to claim; the reverse switch happens in RewardPlayer.
        if (System.DateTime.UtcNow >= watchVideoWaitTime)
        {
            timerOnState.gameObject.SetActive(false);
            claimState.gameObject.SetActive(true); //shows claim reward state
        }
    }

    public override void Init(UIMegaDealsManager megadealManager, MainMenuManager mainMenuManager, UIMegaDealsManager.MegaDealsID id)
    {
        base.Init(megadealManager, mainMenuManager, id);
        awardAnimation = GetComponent<AwardAnimation>();
        _reward = mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_ad_reward;
        watchVideoWaitTime = mainMenuManager.GameManager.gameLoader.GameData.watch_video_wait_time;
        reward.text = rewardClaim.text = _reward.ToString();

        // The starting state is chosen once here; afterwards Update and RewardPlayer keep it in
        // sync.
        if (System.DateTime.UtcNow < watchVideoWaitTime)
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
        // The first callback runs when connected, the second otherwise.
        InternetCheck.CheckForInternet(() => HasInternet(), () => NoInternet());
    }

    private void HasInternet()
    {
        // If the zone has no ad ready, nothing happens and no popup is shown.
        if (mainMenuManager.GameManager.adsManager.IsZoneAvailable(AdsConfig.zones.FREE_CURRENCY_REWAREDED))
        {
            EventBuilder.Build(AdCategories.IS.OFFERS_MM, AdActions.IS.FREE_CURRENCY_REWARDED);

            // Connectivity is checked again right before showing the ad, and the reward is granted
            // only through the Success callback.
            InternetCheck.CheckForInternet(() => mainMenuManager.GameManager.adsManager.ShowAD(AdsConfig.zones.FREE_CURRENCY_REWAREDED).Success(()=> RewardPlayer()), () => { mainMenuManager.GameManager.views.popUpManager.LoadPopUp("Internet Error Popup", string.Empty, string.Empty, null, null); });
        }
    }

    private void NoInternet()
    {
        mainMenuManager.GameManager.views.popUpManager.LoadPopUp("Internet Error Popup", string.Empty, string.Empty, null, null);
    }

    private DateTime ResetWaitTimeOnVideoDeal()
    {
        // Integer division: a config value of 3 gives 8 hours, and 5 gives 4. The value must be
        // nonzero.
        int hours = 24/mainMenuManager.GameManager.amazonManager.configHandler.Configuration.free_currency_rewarded; //max videos allowed per day. 24/n
        DateTime dt = System.DateTime.UtcNow.AddHours(hours);
        // Persisted so that a later Init restores the cooldown.
        mainMenuManager.GameManager.gameLoader.UpdateWatchVideoDealTime(dt);
        return dt;
    }
    private void RewardPlayer()
    {
        // The new time is in the future, so Update keeps the timer state instead of flipping
        // straight back to claim.
        watchVideoWaitTime = ResetWaitTimeOnVideoDeal();
        mainMenuManager.NotificationManager.UpdateNotifications(NotificationManager.NotificationsID.WATCH_VIDEO);
        mainMenuManager.GameManager.gameLoader.VideoWatched("megadeal_rewarded");

        EventBuilder.Build(AdCategories.IS.OFFERS_MM, AdActions.IS.FREE_CURRENCY_REWARDED_EARN, AdLabels.IS.SOFT_SOURCE, AdValues.IS.CURRENCY, new System.Collections.Generic.Dictionary<string, object>() { { "currency", mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_ad_reward.ToString() } });

        mainMenuManager.GameManager.gameLoader.IllumiTopUp(mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_ad_reward);
        Eve.TriggerEvent(new E_PlayerCollectedIllumi(mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_ad_reward));

        // The credit animation uses a fixed count of 10, whatever the reward amount.
        awardAnimation.AnimateCredit(10, this.transform.position);
        timerOnState.gameObject.SetActive(true);
        claimState.gameObject.SetActive(false);

        if(mainMenuManager.GameManager.amazonManager.userHandler != null)
        {
            mainMenuManager.GameManager.amazonManager.userHandler.UpdateADRewardedVideos("megadeal_rewarded");
        }
    }
}
