/*
 * Challenge explanation pop-up that animates in on Open; Close bypasses PopUp.Close and tells the
 * challenges loader it was shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengesExplanationPopup : PopUp 
{
	public PopUpAnimation popUpAnimation;

	public override void Open(string id, string Title, string Message, System.Action closeAction, System.Action yesAction)
	{
		base.Open(id, Title, Message, closeAction, yesAction);
		popUpAnimation.AnimationIn();
	}

	public override void Close()
	{
		popupManager.ClosePopUp ();
		gameManager.challengesLoader.PopUpShowed ();
	}
}
