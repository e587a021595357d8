/*
 * Plays the no-internet popup's entry animation on start; Close starts the exit animation and asks
 * the PopUpManager to close the popup when it ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoInternetPopUp : PopUp
{
    public PopUpAnimation popUpAnimation;

    private void Start()
    {
        popUpAnimation.AnimationIn();
    }

    public override void Close()
    {
        // AnimationOut receives ClosePopUp as its callback, and base.Close runs right after the
        // animation starts.
        popUpAnimation.AnimationOut(ClosePopUp);
        base.Close();
    }

    private void ClosePopUp()
    {
        MonoSingleton<PopUpManager>.Instance.ClosePopUp();
    }
}
