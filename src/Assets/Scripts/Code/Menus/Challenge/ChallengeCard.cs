/*
 * Menu card for one daily challenge. InitCard fills the title, image and reward text from
 * ChallengeInfo. It then shows the claim button or the trophy, depending on whether the loader
 * reports the id completed. ChooseChallenge stores the id in a static field that outlives the menu
 * scene, because DailyChallenge.Init reads it there, and then loads the "Challenges" scene.
 * ClaimChallenge records the claim, credits currency and updates notifications. When the award
 * animation ends, the card saves user data online, tells ChallengesManager and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChallengeCard : MonoBehaviour
{
    public Image backgroundComponent;
    public Text titleComponent;
    public Text rewardComponent;
    public Text claimRewardComponent;
    public Image completed;

    public GameObject claim;
    public GameObject trophy;

    /// <summary>
    /// Static, so the chosen id survives LoadingManager's scene switch.
    /// </summary>
    static string selectedChalengeID = string.Empty;
    public static string SelectedChalengeID { get { return selectedChalengeID; } }
    private string id;
    private bool isCompleted;

    /// <summary>
    /// This fixed amount is what gets credited; info.reward is only displayed.
    /// </summary>
    private int illumiReward = 100;
    private AwardAnimation awardAnimation;

    private ChallengesManager challengeManager;
    private MainMenuManager mainMenuManager;

    public void InitCard(ChallengesManager challengeManager, MainMenuManager mainMenuManager, string ID, ChallengeInfo info)
    {
        this.challengeManager = challengeManager;
        this.mainMenuManager = mainMenuManager;

        awardAnimation = GetComponent<AwardAnimation>();
        id = ID;
        titleComponent.text = info.title;
        backgroundComponent.sprite = info.image;
        rewardComponent.text = info.reward.ToString();
        claimRewardComponent.text = info.reward.ToString();

        // Completed cards show the claim button and the completed mark, and incomplete ones show
        // the trophy.
        isCompleted = mainMenuManager.GameManager.challengesLoader.IsChallengeCompleted(ID);

        if (isCompleted)
        {
            claim.SetActive(true);
            completed.enabled = true;
            trophy.SetActive(false);
        }
        else
        {
            claim.SetActive(false);
            trophy.SetActive(true);
            completed.enabled = false;
        }
    }

    public void ChooseChallenge()
    {
        // Tapping a completed challenge does nothing, so it can't be started again.
        if (!isCompleted)
        {
            selectedChalengeID = id;
            HCSystem.Hide();
            LoadingManager.LoadScene("Challenges");
            EventBuilder.Build(AdCategories.IS.DAILY_TAB_MM, AdActions.IS.DAILY_START, new System.Collections.Generic.Dictionary<string, object>() {
                { "daily-challenge-id", SelectedChalengeID },
            });
        }
    }

    public void ClaimChallenge()
    {
        // The handler is attached after the animation starts and detaches itself when it fires.
        awardAnimation.AnimateCredit(10, transform.position);
        awardAnimation.Event_Animation_Completed += AwardAnimation_Event_Animation_Completed;
        claim.SetActive(false);

        // The claim is recorded before the currency top-up and the notification refresh.
        mainMenuManager.GameManager.challengesLoader.ClaimChallenge(id);

        EventBuilder.Build(
            AdCategories.IS.DAILY_TAB_MM,
            AdActions.IS.DAILY_COMPLETE,
            AdLabels.IS.SOFT_SOURCE,
            AdValues.IS.CURRENCY,
            new System.Collections.Generic.Dictionary<string, object>()
            {
               { "currency",illumiReward.ToString()},
               { "daily-challenge-id", SelectedChalengeID },
         });

        mainMenuManager.GameManager.gameLoader.IllumiTopUp(illumiReward);
        Eve.TriggerEvent(new E_PlayerCollectedIllumi(illumiReward));

        mainMenuManager.NotificationManager.UpdateNotifications(NotificationManager.NotificationsID.CHALLENGE);

    }

    private void AwardAnimation_Event_Animation_Completed()
    {
        // Unsubscribing first keeps a later animation on the same component from calling this
        // handler again.
        awardAnimation.Event_Animation_Completed -= AwardAnimation_Event_Animation_Completed;
        mainMenuManager.GameManager.amazonManager.userHandler.SaveUserDataOnline();

        challengeManager.ChallengeClaimed();
        // The card is hidden only after saving and notifying the manager.
        gameObject.SetActive(false);
    }
}
