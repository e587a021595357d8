/*
 * Rating pop-up with three panels. The first panel asks a question, and Yes or No logs an
 * analytics event and swaps to a follow-up panel. From the follow-up panels the player can rate,
 * which marks the rate prompt as shown and opens a rating link, decline, or send feedback by email
 * with device details. Closing passes ClosePopUp to the out animation; ClosePopUp closes the
 * pop-up through its manager, resets the panels to the first one and records a rate reminder.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUs : PopUp
{
    public GameObject loveOBROTRAPanel;
    public GameObject pressNoPanel;
    public GameObject pressYesPanel;

    public PopUpAnimation popUpAnimation;

    private void Start()
    {
		popUpAnimation.AnimationIn();
    }

    private void OnEnable()
    {
        // Each enable starts on the question panel with both answer panels hidden.
        loveOBROTRAPanel.SetActive(true);
        pressYesPanel.SetActive(false);
        pressNoPanel.SetActive(false);
    }

    public void Yes()
    {
        EventBuilder.Build(AdCategories.IS.RATINGS, AdActions.IS.YES);

        loveOBROTRAPanel.SetActive(false);
        pressYesPanel.SetActive(true);
    }

    public void No()
    {
        EventBuilder.Build(AdCategories.IS.RATINGS, AdActions.IS.NO);

        loveOBROTRAPanel.SetActive(false);
        pressNoPanel.SetActive(true);
    }

    public void RateOBROTRA()
    {
        GameManager.Instance.gameLoader.UpdateGameDataHasShowedRate();
        EventBuilder.Build(AdCategories.IS.RATINGS_YES, AdActions.IS.RATE_US);
        Application.OpenURL("http://rate.example/yesprompt");
        Close();
    }

    public void DontRate()
    {
        Close(true);
        GameManager.Instance.gameLoader.UpdateGameDataHasShowedRate();
    }

    public void ContactUs()
    {
        EventBuilder.Build(AdCategories.IS.RATING_NO, AdActions.IS.FEEDBACK);
		SendEmail();
		Close();
    }

	public void Close(bool trackClose = false)
	{
        // ClosePopUp is handed to AnimationOut, while base.Close runs straight away.
        popUpAnimation.AnimationOut(ClosePopUp);

        base.Close();
    }

    private void ClosePopUp()
    {
        PopUpManager.Instance.ClosePopUp();
        loveOBROTRAPanel.SetActive(true);
        pressYesPanel.SetActive(false);
        pressNoPanel.SetActive(false);
        GameManager.Instance.gameLoader.UpdateGameDataRateReminder();
    }

    private void SendEmail()
    {
        string email = "support@game-feedback.example";
		// EscapeURL writes spaces as '+', which mailto links do not read as spaces, so they are
		// changed to %20.
		string subject = WWW.EscapeURL("OBROTRA Unleashed Feedback").Replace("+", "%20");
		string body = FeedbackDeviceInfo.GetInfo();
		
		Application.OpenURL("mailto:"+email+"?subject="+subject+ "&body=" + body);
    }
}
