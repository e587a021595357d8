using UnityEngine;
using UnityEngine.UI;

public class LeaderboardPanel : GameplayPanel
{
    public Text myScore;
    public Text highScore;
    public UILeaderboard leaderboard;

    public Button retryButton; 
    public Button nextButton;

    public override void Open(string panelName, params object[] parameters)
    {
        base.Open(panelName, parameters);

        LevelData levelData = gameManager.levelLoader.GetLevelDetailsbySceneName(LoadingManager.ActiveScene);

        leaderboard.Init(gameManager, levelData);

        UpdateMyScore(levelData.latestScore);

        UpdateHighScore(levelData.playerScore);

        if (!gameManager.tutorialLoader.TutorialData.hasShowedLabTutorial &&
            LoadingManager.ActiveScene == "Lab_Round_1")
        {
            retryButton.gameObject.SetActive(false);
        }
    }

    public void GoHome()
    {
        HCSystem.Hide();

        Close();

        gameManager.adsManager.ShowAD(AdsConfig.zones.GAMECOMPLETE_HOME);

        EventBuilder.Build(AdCategories.IS.SCORE_STORY_GP,
            AdActions.IS.HOME,
            AdLabels.IS.ROUND,
            AdValues.IS.DEFAULT, null);

        LoadingManager.LoadScene("Main Menu");
    }

    public void Retry()
    {
        HCSystem.Hide();

        if (!EnergySystemManager.SpendOrWarn(true))
            return;

        Close();

        gameManager.adsManager.ShowAD(AdsConfig.zones.GAMECOMPLETE_RETRY);

        EventBuilder.Build(AdCategories.IS.SCORE_STORY_GP,
            AdActions.IS.RETRY,
            AdLabels.IS.ROUND,
            AdValues.IS.DEFAULT, null);

        LoadingManager.LoadScene(LoadingManager.ActiveScene);
    }

    private void UpdateMyScore(int currentScore)
    {
        myScore.text = currentScore.ToString();
    }

    private void UpdateHighScore(int playerHighScore)
    {
        highScore.text = playerHighScore.ToString();
    }
}
