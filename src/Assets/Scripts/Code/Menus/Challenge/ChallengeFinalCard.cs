/*
 * Menu card for the bonus gem reward that follows the daily challenges. Init caches the challenges
 * loader, reads the gem amount from the configuration handler and calls RefreshGemsCard.
 * RefreshGemsCard enables both buttons only when exactly three challenges are claimed, and it
 * writes the counter text. ClaimGems credits the gems, records the final claim, logs analytics,
 * disables the buttons and starts the award animation. When the animation finishes, the card saves
 * user data online and raises the static Event_ChallengeGemsClaimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeFinalCard : MonoBehaviour
{
    public delegate void ChallengeFinalCardDelegate();
    /// <summary>
    /// Static, so listeners hear it from any card instance; it is raised only after the award
    /// animation completes.
    /// </summary>
    public static event ChallengeFinalCardDelegate Event_ChallengeGemsClaimed;

    public Text counter;
    public Text reward;
    public Button posterButton;
    public Button claimButton;

    private int gemReward;
    private AwardAnimation awardAnimation;
    private ChallengeLoader challengesLoader;
    private MainMenuManager mainMenuManager;

    public void Init(MainMenuManager mainMenuManager)
    {
        awardAnimation = GetComponent<AwardAnimation>();
        this.mainMenuManager = mainMenuManager;
        challengesLoader = mainMenuManager.GameManager.challengesLoader;
        gemReward = mainMenuManager.GameManager.amazonManager.configHandler.Configuration.challenges_gem_reward;
        reward.text = gemReward.ToString();

        RefreshGemsCard();
    }

    public void ClaimGems()
    {
        HCSystem.CreditHC(gemReward);
        challengesLoader.ClaimFinalChallenge();
        EventBuilder.Build(
           AdCategories.IS.DAILY_TAB_MM,
            AdActions.IS.DAILY4_COMPLETE_EARN,
            AdLabels.IS.HARD_SOURCE,
            AdValues.IS.CURRENCY,
            new System.Collections.Generic.Dictionary<string, object>()
            {
                { "currency",gemReward.ToString()},
            });

        awardAnimation.AnimateCredit(3, transform.position);
        awardAnimation.Event_Animation_Completed += AwardAnimation_Event_Animation_Completed;
        // Disabling both buttons right away stops a second tap while the animation runs.
        posterButton.interactable = false;
        claimButton.interactable = false;

        mainMenuManager.NotificationManager.UpdateNotifications(NotificationManager.NotificationsID.CHALLENGE);



    }

    public void RefreshGemsCard()
    {
        // Requires exactly three claims. For example, two claims leave both buttons off and show
        // "2/3 Completed".
        if (challengesLoader.ClaimedChallenges() == 3)
        {
            posterButton.interactable = true;
            claimButton.interactable = true;
        }
        else
        {
            posterButton.interactable = false;
            claimButton.interactable = false;
        }

        counter.text = challengesLoader.ClaimedChallenges().ToString() + "/3 Completed" ;
    }

    private void AwardAnimation_Event_Animation_Completed()
    {
        awardAnimation.Event_Animation_Completed -= AwardAnimation_Event_Animation_Completed;
        mainMenuManager.GameManager.amazonManager.userHandler.SaveUserDataOnline();

        // The null check covers the case of no subscribers.
        if (Event_ChallengeGemsClaimed != null)
            Event_ChallengeGemsClaimed();
    }
}
