/*
 * Tab for daily challenges. On open, it shows the intro pop-up until the loader reports it as
 * shown. It then shows either a finished message or the challenge cards, depending on whether the
 * final card's reward has been claimed. While enabled, it listens for the final card's claim event
 * and switches to the message when the event fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengesTab : Tab
{
    public Text finalText;
    public ChallengesManager challengesManager;

    private void OnEnable()
    {
        ChallengeFinalCard.Event_ChallengeGemsClaimed += ChallengeFinalCard_Event_ChallengeGemsClaimed;
    }

    private void OnDisable()
    {
        ChallengeFinalCard.Event_ChallengeGemsClaimed -= ChallengeFinalCard_Event_ChallengeGemsClaimed;
    }

    public override void Init(MainMenuManager mainMenuManager)
    {
        base.Init(mainMenuManager);
        challengesManager.Init(mainMenuManager);
    }

    public override void Open()
    {
        base.Open();

        if (!mainMenuManager.GameManager.challengesLoader.HasShowedPopUp)
        {
            mainMenuManager.GameManager.views.popUpManager.LoadPopUp("Daily Challenges PopUp");
        }

        if (mainMenuManager.GameManager.challengesLoader.FinalCardHasBeenClaimed)
        {
            finalText.gameObject.SetActive(true);
            challengesManager.gameObject.SetActive(false);
        }
        else
        {
            finalText.gameObject.SetActive(false);
            challengesManager.gameObject.SetActive(true);
        }

        // Runs in both branches, so cards are spawned even under a hidden manager and Close always
        // has them to destroy.
        challengesManager.Open();
    }

    public override void Close()
    {
        base.Close();
        challengesManager.Close();
    }

    private void ChallengeFinalCard_Event_ChallengeGemsClaimed()
    {
        finalText.gameObject.SetActive(true);
        challengesManager.gameObject.SetActive(false);
    }
}
