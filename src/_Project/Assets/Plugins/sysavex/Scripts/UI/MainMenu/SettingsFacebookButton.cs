/*
 * Settings button that connects or disconnects the Facebook account and keeps its label in step.
 * Open sets the label from the login state and subscribes to the static login and logout events;
 * OnDisable removes those handlers, so each Open should be matched by a disable or handlers stack
 * up. Connect shows a loading popup, checks the internet, then starts login or logout; the event
 * handlers close the popup, update the label and send analytics.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsFacebookButton:MonoBehaviour
{
    public Text title;
    private GameManager gameManager;

    private void OnDisable()
    {
        FacebookManager.OnLoginSuccess -= LoginSuccessfull;
        FacebookManager.OnLoginFail -= LoginFailed;
        FacebookManager.OnLogoutSucess -= FacebookManager_Event_LogOutSuccessful;
    }

    public void Init(GameManager gameManager)
    {
        this.gameManager = gameManager;
    }

    public void Open()
    {
        if (!gameManager.facebook.IsLoggedIn)
        {
            title.text = "CONNECT";
        }
        else
        {
            title.text = "LOG OUT";
        }
        FacebookManager.OnLoginSuccess += LoginSuccessfull;
        FacebookManager.OnLoginFail += LoginFailed;
        FacebookManager.OnLogoutSucess += FacebookManager_Event_LogOutSuccessful;
    }
		
	public void Connect()
    {
        // The loader popup is closed by the success, fail or logout handlers; without internet the
        // error popup is loaded instead.
        gameManager.views.popUpManager.LoadPopUp("Soft loader Popup");

        if (!gameManager.facebook.IsLoggedIn)
        {
            InternetCheck.CheckForInternet(HasInternetLogin, NoInternet);
        }
        else
        {
            InternetCheck.CheckForInternet(HasInternetLogout, NoInternet);
        }
    }

    private void HasInternetLogout()
    {
        // Logs out of the platform auth before Facebook, then saves the auth state; the label
        // changes only when the logout event arrives.
        gameManager.amazonManager.platform.Auth.Logout(false);
        gameManager.facebook.LogOut();
        gameManager.amazonManager.platform.Auth.Save();
    }

    private void HasInternetLogin()
    {
        gameManager.facebook.Login();
        EventBuilder.Build(AdCategories.IS.SETTINGS_MM, AdActions.IS.FACEBOOK_LOGIN, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT);
        // Stores the starting category so the later success or fail events are tagged with the
        // screen that began the login.
        AnalyticsHelper.FacebookLoginCategory = AdCategories.IS.SETTINGS_MM;
    }

    private void NoInternet()
    {
        gameManager.views.popUpManager.LoadPopUp("Internet Error Popup");
    }

    private void LoginSuccessfull()
    {
        gameManager.views.popUpManager.ClosePopUp();
        title.text = "LOG OUT";
        EventBuilder.Build(AnalyticsHelper.FacebookLoginCategory, AdActions.IS.SUCCESS, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT);
    }

    private void LoginFailed(string error)
    {
        // The error text is not used; the popup is closed, a failure event sent, and the label
        // stays as it was.
        gameManager.views.popUpManager.ClosePopUp();
        EventBuilder.Build(AnalyticsHelper.FacebookLoginCategory, AdActions.IS.FAIL, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT);
    }

    private void FacebookManager_Event_LogOutSuccessful()
    {
        gameManager.views.popUpManager.ClosePopUp();
        title.text = "CONNECT";
        EventBuilder.Build(AdCategories.IS.SETTINGS_MM, AdActions.IS.FACEBOOK_LOGOUT);
    }
}
