using UnityEngine;

/// <summary>
/// Settings sub-panel whose buttons open external pages, the credits panel or a support e-mail,
/// each with a click sound.
/// </summary>
public class SupportPanelContent : MainMenuPanel
{
    public override void Init(MainMenuManager mainMenuManager)
    {
        base.Init(mainMenuManager);
    }

    /// <summary>
    /// Called By Back Button UIEvent
    /// </summary>
    public void BackButton()
    {
        mainMenuManager.GameManager.soundManager.PlayFXSound(UIAudio.Negative);
        // Back returns to the settings panel with no transition.
        mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.SETTINGS, TransitionID.NONE);
    }

    /// <summary>
    /// Called By FAQ Button UIEvent
    /// </summary>
    public void FAQ()
    {
        mainMenuManager.GameManager.soundManager.PlayFXSound(UIAudio.General);
        Application.OpenURL("https://www.studio.example/game/faq/");
    }

    /// <summary>
    /// Called By Privacy Policy Button UIEvent
    /// </summary>
    public void PrivacyPolicy()
    {
        mainMenuManager.GameManager.soundManager.PlayFXSound(UIAudio.General);
        Application.OpenURL("https://www.studio.example/game-privacy-policy/");
    }

    /// <summary>
    /// Called By Credits Button UIEvent
    /// </summary>
    public void Credits()
    {
        mainMenuManager.GameManager.soundManager.PlayFXSound(UIAudio.General);
        mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.CREDITS, TransitionID.NONE);
    }

    /// <summary>
    /// Called By Terms and Condition Button UIEvent
    /// </summary>
    public void TAndG()
    {
        mainMenuManager.GameManager.soundManager.PlayFXSound(UIAudio.General);
        Application.OpenURL("https://www.studio.example/terms-of-use/");
    }

    /// <summary>
    /// Called By ContactUs Button UIEvent
    /// </summary>
    public void ContactUs()
    {
        mainMenuManager.GameManager.soundManager.PlayFXSound(UIAudio.General);
        // The contact event is logged before the mail client is opened, and it carries only a
        // category and an action.
        EventBuilder.Build(AdCategories.IS.SUPPORT_MM, AdActions.IS.CONTACT_US, null);
        SendSupportEmail();

    }

    /// <summary>
    /// Opens a support e-mail whose body holds the device details, useful for remote bug fixing
    /// </summary>
    private void SendSupportEmail()
    {
        string email = "support@game.example";
        // Spaces become %20 instead of the + that EscapeURL produces, because mailto clients do
        // not read + as a space.
        string subject = WWW.EscapeURL("Game Support").Replace("+", "%20");
        // The device details are appended as GetInfo returns them, with no escaping here.
        string body = FeedbackDeviceInfo.GetInfo();

        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }
}
