/*
 * Runs the title scene. Boot progress fills the loading bar. When boot finishes, the bar hides and
 * the intro animation plays. When the animation ends, the panel activates and, after 0.5 seconds,
 * the Facebook popup may show. Separately, GameManagerReady finds the GameManager and ViewManager,
 * initializes the ViewManager and panel with it, and unsubscribes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TitleSceneManager : MonoBehaviour {

    public InitializationLoading loadingBar;
    public UITitleScreenAnimator introAnimation;
    public UITitleScreenPanel panel;


    public GameManager GameManager { get; private set; }
    public ViewManager ViewManager { get; private set; }

    private void Awake()
    {
        BootManager.OnProgressUpdate += UpdateLoadingBar;
        BootManager.OnBootFinished += BootCompleted;
        GameManager.GameManagerReady += GameManager_GameManagerReady;
        introAnimation.OnAnimationComplete += OnAnimationComplete;
    }

    private void OnDisable()
    {
        BootManager.OnProgressUpdate -= UpdateLoadingBar;
        BootManager.OnBootFinished -= BootCompleted;
        // GameManagerReady is not removed here because its handler removes itself when it fires.
        introAnimation.OnAnimationComplete -= OnAnimationComplete;
    }

    public void UpdateLoadingBar(int completePct)
    {
        loadingBar.UpdateFillBar(completePct);
    }


    public void BootCompleted()
    {
        loadingBar.Disable();
        introAnimation.StartAnimation();
    }

    private void OnAnimationComplete()
    {
        panel.ActivatePanel();
        StartCoroutine(ShowFacebookPopUP());
    }

    private void GameManager_GameManagerReady()
    {
        GameManager = FindObjectOfType<GameManager>();
        ViewManager = FindObjectOfType<ViewManager>();
        ViewManager.Init(GameManager);
        panel.Init(GameManager);
        GameManager.GameManagerReady -= GameManager_GameManagerReady;
    }

    IEnumerator ShowFacebookPopUP()
    {
        yield return new WaitForSeconds(0.5f);
        // The popup needs three conditions: not logged in to Facebook, the round-two tutorial
        // already shown, and the saved showFacebooKPopup flag set. It also relies on the
        // GameManager stored by the ready handler.
        if (GameManager.facebook.IsLoggedIn == false && GameManager.tutorialLoader.TutorialData.hasShowedutorialRoundTwo && GameManager.gameLoader.GameData.showFacebooKPopup)
        {
            ViewManager.popUpManager.LoadPopUp("Facebook Popup",string.Empty,string.Empty,null,null);
        }
    }
}
