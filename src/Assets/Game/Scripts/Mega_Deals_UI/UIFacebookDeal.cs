/*
 * Offers a one-time currency reward for visiting the game's Facebook page. Action checks the
 * connection, and OpenFacebook then opens the page, saves facebookLiked, logs analytics and arms
 * giveReward. The reward itself is paid in OnApplicationFocus when the app regains focus. Once the
 * credit animation completes, the card asks UIMegaDealsManager to remove it and saves user data
 * online. Because facebookLiked has been saved, the manager no longer spawns this card.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFacebookDeal : UIDeal {

    public Text reward;
    private int _reward;
    /// <summary>
    /// Set when the page is opened and cleared once the reward is paid, so each opening pays out at
    /// most one reward.
    /// </summary>
    private bool giveReward;
    private AwardAnimation awardAnimation;

    private void OnApplicationFocus(bool isResumed)
    {
        // Focus is regained in other situations too; giveReward limits the payout to a return
        // after OpenFacebook has run.
        if (isResumed && giveReward)
        {
            mainMenuManager.GameManager.gameLoader.IllumiTopUp(mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_facebook_reward);
            Eve.TriggerEvent(new E_PlayerCollectedIllumi(mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_facebook_reward));

            awardAnimation.AnimateCredit(10, this.transform.position);
            // Subscribed only here and removed again inside the handler, so removal and the online
            // save run once for each reward paid.
            awardAnimation.Event_Animation_Completed += AwardAnimation_Event_Animation_Completed;
            giveReward = false;
        }
    }

    public override void Init(UIMegaDealsManager megadealManager, MainMenuManager mainMenuManager, UIMegaDealsManager.MegaDealsID id)
    {
        base.Init(megadealManager, mainMenuManager, id);
        awardAnimation = GetComponent<AwardAnimation>();
        _reward = mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_facebook_reward;
        reward.text = _reward.ToString();
    }

    public override void Action()
    {
        InternetCheck.CheckForInternet(()=> OpenFacebook(), () => NoInternet());
    }

    private void OpenFacebook()
    {
        if (giveReward == false)
        {
            Application.OpenURL("https://www.facebook.com/SampleGamePage");

            giveReward = true;
            mainMenuManager.GameManager.gameLoader.GameData.facebookLiked = true;
            mainMenuManager.GameManager.gameLoader.GameDataSave();

            LogAnalytics();
        }
    }

    private void NoInternet()
    {
        mainMenuManager.GameManager.views.popUpManager.LoadPopUp("Internet Error Popup", string.Empty, string.Empty, null, null);
    }

    private void LogAnalytics()
    {
        EventBuilder.Build(AdCategories.IS.OFFERS_MM, AdActions.IS.FACEBOOK_LIKE);
        EventBuilder.Build(AdCategories.IS.OFFERS_MM, AdActions.IS.FACEBOOK_LIKE_EARN, AdLabels.IS.SOFT_SOURCE, AdValues.IS.CURRENCY, new System.Collections.Generic.Dictionary<string, object>(){ { "currency", mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_facebook_reward.ToString() } });

    }

    private void AwardAnimation_Event_Animation_Completed()
    {
        megadealManager.RemoveDeal(dealID);
        awardAnimation.Event_Animation_Completed -= AwardAnimation_Event_Animation_Completed;

        mainMenuManager.GameManager.amazonManager.userHandler.SaveUserDataOnline();
    }
}
