/*
 * An error popup that animates in. Close passes ClosePopUp as the callback to the out animation
 * and runs the base close straight away.
 */
using UnityEngine;

public class GeneralErrorPopup : PopUp
{
    public PopUpAnimation popUpAnimation;

	// Use this for initialization
	void Start ()
	{
        popUpAnimation.AnimationIn();
    }

    public override void Close()
    {
        popUpAnimation.AnimationOut(ClosePopUp);
        base.Close();
    }

    void ClosePopUp()
    {
        MonoSingleton<PopUpManager>.Instance.ClosePopUp();
    }
}
