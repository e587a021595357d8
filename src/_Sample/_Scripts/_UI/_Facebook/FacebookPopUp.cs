/*
 * Popup offering Facebook login: it animates in on Start, and Connect starts the login, logs an
 * analytics event and sets the shared login category. Either login result logs its outcome and
 * closes the popup. Closing plays the out animation, then records that the popup was shown and
 * asks the popup manager to close it.
 */
using UnityEngine;


public class FacebookPopUp : PopUp
{
    public PopUpAnimation popUpAnimation;
    private void Start()
    {
        popUpAnimation.AnimationIn();
    }

    protected void OnEnable()
    {
        // The events are static, so while this popup is enabled a login started from anywhere also
        // closes it.
        FacebookManager.OnLoginSuccess += FacebookManager_Event_LoginSuccessful;
        FacebookManager.OnLoginFail += FacebookManager_Event_LoginFailed;
    }

    private void OnDisable()
    {
        FacebookManager.OnLoginSuccess -= FacebookManager_Event_LoginSuccessful;
        FacebookManager.OnLoginFail -= FacebookManager_Event_LoginFailed;
    }

    public void Connect()
    {
        gameManager.facebook.Login();
        EventBuilder.Build(AdCategories.IS.FB_LOGIN_POPUP, AdActions.IS.FACEBOOK_LOGIN, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT);
        AnalyticsHelper.FacebookLoginCategory = AdCategories.IS.FB_LOGIN_POPUP;
    }

    public override void Close()
    {
        base.Close();
        popUpAnimation.AnimationOut(ClosePopUp);
    }

    private void ClosePopUp()
    {
        gameManager.gameLoader.FacebookPopUpShowed();
        popupManager.ClosePopUp();
    }

    private void FacebookManager_Event_LoginSuccessful()
    {
        EventBuilder.Build(AnalyticsHelper.FacebookLoginCategory, AdActions.IS.SUCCESS, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT);
        Close();
    }

    private void FacebookManager_Event_LoginFailed(string error)
    {
        EventBuilder.Build(AnalyticsHelper.FacebookLoginCategory, AdActions.IS.FAIL, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT);
        Close();
    }
}
