/*
 * Challenge-complete pop-up that logs analytics on enable and animates in; Close animates out,
 * runs the yes callback and loads Main Menu.
 */
using UnityEngine;

public class UIChallengeCompletedPopup : PopUp 
{
	public PopUpAnimation popUpAnimation;

	void Start ()
	{
		popUpAnimation.AnimationIn();
	}

	void OnEnable()
	{
		AnalyticsHelper.LogIllumiesCollected(AdCategories.IS.DAILY_COMPLETE_GP);
	}

	public override void Close()
	{
		popUpAnimation.AnimationOut(ClosePopUp);
		base.Close();
	}

	void ClosePopUp()
	{
		gameManager.soundManager.PlayFXSound(UIAudio.Positive);

		if (popupYesAction != null)
		{
			popupYesAction();
		}

		LoadingManager.LoadScene("Main Menu");
		popupManager.ClosePopUp();
    }
}
