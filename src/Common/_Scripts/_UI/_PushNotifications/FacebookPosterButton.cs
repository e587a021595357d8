/*
 * Button that starts a Facebook login: it shows a loader popup and checks the connection, then
 * either logs an analytics event and calls login, or shows an internet error popup. Login results
 * arrive through static FacebookManager events, subscribed only while the object is enabled.
 * Success hides the button and failure keeps it shown; both call the popup manager's ClosePopUp.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookPosterButton : MonoBehaviour {

    private Button facebookButton;
    private string levelName;
    private GameManager gameManager;

    private void OnEnable()
    {
        FacebookManager.OnLoginSuccess += LoginSuccessfull;
        FacebookManager.OnLoginFail += LoginFailed;
    }

    /// <summary>
    /// Unsubscribing mirrors OnEnable, so a hidden or destroyed button no longer receives the
    /// static login events.
    /// </summary>
    private void OnDisable()
    {
        FacebookManager.OnLoginSuccess -= LoginSuccessfull;
        FacebookManager.OnLoginFail -= LoginFailed;
    }

    public void Init(GameManager gameManager, string levelName)
    {
        facebookButton = GetComponent<Button>();
        this.gameManager = gameManager;
        this.levelName = levelName;
        this.gameManager = gameManager;

        // The button stays hidden until the lab tutorial has been shown.
        if (!gameManager.tutorialLoader.TutorialData.hasShowedLabTutorial)
        {
            facebookButton.gameObject.SetActive(false);
        }
    }

    public void Connect()
    {
        gameManager.views.popUpManager.LoadPopUp("Soft loader Popup");
        InternetCheck.CheckForInternet(new System.Action(HasInternet), new System.Action(NoInternet));
    }

    public void Activate(bool activate)
    {
        gameObject.SetActive(activate);
    }

    private void HasInternet()
    {
        // The category is stored statically so the success and failure handlers log under the same
        // category as this login.
        AnalyticsHelper.FacebookLoginCategory = AnalyticsHelper.GetRoundSelectCategory(levelName);
        EventBuilder.Build(AnalyticsHelper.FacebookLoginCategory, AdActions.IS.FACEBOOK_LOGIN, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT);
        gameManager.facebook.Login();
    }

    private void NoInternet()
    {
        gameManager.views.popUpManager.LoadPopUp("Internet Error Popup", string.Empty);
    }

    private void LoginSuccessfull()
    {
        EventBuilder.Build(AnalyticsHelper.FacebookLoginCategory, AdActions.IS.SUCCESS, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT);
        gameObject.SetActive(false);
        gameManager.views.popUpManager.ClosePopUp();
    }

    private void LoginFailed(string error)
    {
        gameManager.views.popUpManager.ClosePopUp();
        EventBuilder.Build(AnalyticsHelper.FacebookLoginCategory, AdActions.IS.FAIL, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT);
        gameObject.SetActive(true);
    }
}
