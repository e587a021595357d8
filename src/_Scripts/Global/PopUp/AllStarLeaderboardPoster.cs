/*
 * Main-menu poster that hides itself until the round-two tutorial flag is set.
 * OpenAllStarLeaderboard opens the leaderboards panel, or an internet-error popup when no round
 * leaderboard entries are loaded.
 */
using UnityEngine;

public class AllStarLeaderboardPoster : MonoBehaviour
{
    private MainMenuManager mainMenuManager;

    public void Init(MainMenuManager mainMenuManager)
    {
        this.mainMenuManager = mainMenuManager;

        if (!mainMenuManager.GameManager.tutorialLoader.TutorialData.hasShowedutorialRoundTwo)
        {
            gameObject.SetActive(false);
        }
    }

    public void OpenAllStarLeaderboard()
    {
        // An empty round list is treated as a failed load.
        if (mainMenuManager.GameManager.leaderboardsLoader.Leaderboards.roundLeaderboard.Count == 0)
        {
            mainMenuManager.GameManager.views.popUpManager.LoadPopUp("Internet Error Popup", string.Empty, string.Empty, null, null);
        }
        else
        {
            mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.LEADERBOARDS, TransitionID.LEADERBOARDS, null);
        }
    }
}
