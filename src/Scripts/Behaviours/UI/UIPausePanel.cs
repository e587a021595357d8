/*
 * Gameplay pause panel that hides the home button before the lab tutorial, opens the missions
 * view, raises a pause event, logs analytics and plays the entry animation. Resume and Settings do
 * not act at once: they store an ExitType and play every exit animation. When the last animator
 * reports that its exit is complete, RequestExitView carries out the stored choice. Restart and
 * Home act immediately, closing the panel and loading a scene.
 */
using UnityEngine;

public class UIPausePanel : GameplayPanel, IHaveSimpleAnimation
{

    public SimpleObjectAnimator[] AnimationObjects;
    public UIMissions uiMissions;
    public GameObject homebutton;

    /// <summary>
    /// The action to run once the exit animation has finished.
    /// </summary>
    private enum ExitType
    {
        RESUME,
        SETTINGS,
        RESTART
    }

    /// <summary>
    /// Written by playExitAnimation and read by RequestExitView; it holds RESUME, the enum default,
    /// until first set.
    /// </summary>
    private ExitType exitTo;

    public SimpleObjectAnimator[] animationObjects { get; set; }

    public override void Open(string panelName, params object[] parameters)
    {
        base.Open(panelName, parameters);

        if (!gameManager.tutorialLoader.TutorialData.hasShowedLabTutorial)
        {
            homebutton.SetActive(false);
        }

        uiMissions.Init(gameManager);
        uiMissions.Open();

        // Pauses the game; DoResume later sends the matching (false, false) event to unpause.
        Eve.TriggerEvent(new E_GameIsPaused(true, true));
        AnalyticsHelper.LogIllumiesCollected(AdCategories.IS.PAUSE_GP);

        animationObjects = AnimationObjects;
        PlayEntryAnimation();
    }

    /// <summary>
    /// Called by UI Event
    /// </summary>
    public void Resume()
    {
        playExitAnimation(ExitType.RESUME);
    }

    /// <summary>
    /// Called by UI Event
    /// </summary>
    public void Settings()
    {
        playExitAnimation(ExitType.SETTINGS);
    }

    /// <summary>
    /// Called by UI Event
    /// </summary>
    public void Restart()
    {
        // Returns without closing the panel if energy cannot be spent.
        if (!EnergySystemManager.SpendOrWarn(true))
        {
            return;
        }
        gameManager.soundManager.PlayFXSound(UIAudio.General);
        EventBuilder.Build(AdCategories.IS.PAUSE_GP, AdActions.IS.GAMEPLAY_RETRY, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
        gameManager.views.panelManager.ClosePanel();
        LoadingManager.LoadScene(LoadingManager.ActiveScene);
    }

    /// <summary>
    /// Called by UI Event
    /// </summary>
    public void Home()
    {
        gameManager.soundManager.PlayFXSound(UIAudio.General);
        EventBuilder.Build(AdCategories.IS.PAUSE_GP, AdActions.IS.HOME, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
        gameManager.views.panelManager.ClosePanel();
        LoadingManager.LoadScene("Main Menu");
    }

    private void DoResume()
    {
        gameManager.soundManager.PlayFXSound(UIAudio.General);
        // Unpauses before the panel closes, so gameplay resumes as the panel disappears.
        Eve.TriggerEvent(new E_GameIsPaused(false, false));
        gameManager.views.panelManager.ClosePanel();
    }

    private void DoSetting()
    {
        gameManager.soundManager.PlayFXSound(UIAudio.General);
        // No unpause event is sent on this path, unlike DoResume.
        gameManager.views.panelManager.LoadPanel("Settings Panel");
    }

    private void RequestExitView()
    {
        switch (exitTo)
        {
            case ExitType.RESUME:
                DoResume();
                break;
            case ExitType.SETTINGS:
                DoSetting();
                break;
            case ExitType.RESTART:
                Restart();
                break;
            default:
                break;
        }
    }

    public void OnEntryAnimationComplete(GameObject objectRef)
    {
    }

    public void OnExitAnimationComplete(GameObject objectRef)
    {
        // Every animator calls this method, so matching only the last array element makes
        // RequestExitView run once per exit rather than once per animator.
        if (objectRef == animationObjects[animationObjects.Length - 1].gameObject)
        {
            RequestExitView();
        }
    }

    public void PlayEntryAnimation()
    {
        foreach (SimpleObjectAnimator anim in animationObjects)
        {
            // All animators start at once with no delay.
            anim.PlayEntryAnimation(0f);
        }
    }

    private void playExitAnimation(ExitType _exitTo)
    {
        // exitTo must be set before the animations start, because their completion callback reads
        // it.
        exitTo = _exitTo;
        PlayExitAnimation();
    }

    public void PlayExitAnimation()
    {
        foreach (SimpleObjectAnimator anim in animationObjects)
        {
            anim.PlayExitAnimation(0f);
        }
    }

}
