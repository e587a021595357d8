/*
 * Challenge-failed pop-up with two exits, each run after the out-animation. The path through Close
 * runs the yes callback, logs a home event with the daily challenge id, clears AdActions.dailyRef
 * and loads Main Menu. RetryClose logs a retry event with that id and reloads the active scene,
 * leaving dailyRef set.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIChallengeFailPopup : PopUp 
{
	public PopUpAnimation popUpAnimation;

	void Start ()
	{
		popUpAnimation.AnimationIn();
	}

	void OnEnable()
	{
		AnalyticsHelper.LogIllumiesCollected(AdCategories.IS.DAILY_FAILED_GP);
	}

	public override void Close()
	{
		popUpAnimation.AnimationOut(ClosePopUp);
		base.Close();
	}

	public void Retry()
	{
		popUpAnimation.AnimationOut(RetryClose);
	}

	void ClosePopUp()
	{
		gameManager.soundManager.PlayFXSound(UIAudio.Positive);

		if (popupYesAction != null)
		{
			popupYesAction();
		}

		EventBuilder.Build(
			AdCategories.IS.DAILY_FAILED_GP,
			AdActions.IS.DAILY_HOME,
			new Dictionary<string, object>()
			{
				{ "daily-challenge-id", AdActions.dailyRef } 
			});

        // Cleared only after the event has captured the id.
        AdActions.dailyRef = string.Empty;
		LoadingManager.LoadScene("Main Menu");
		popupManager.ClosePopUp();
	}

	void RetryClose()
	{
		EventBuilder.Build(
			AdCategories.IS.DAILY_FAILED_GP,
			AdActions.IS.DAILY_RETRY,
			new Dictionary<string, object>()
			{
				{ "daily-challenge-id", AdActions.dailyRef }
			});

		LoadingManager.LoadScene(LoadingManager.ActiveScene);
		popupManager.ClosePopUp();
	}
}
