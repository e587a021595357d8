/*
 * Purchase-success popup that scales in on Start. Close scales it out and, once that tween ends,
 * asks PopUpManager to destroy it.
 */
using UnityEngine;
using System;

public class PurchaseSucceed : PopUp
{
    public PopUpAnimation popUpAnimation;

    private void Start()
    {
        popUpAnimation.AnimationIn();
    }

    public void Close()
    {
        popUpAnimation.AnimationOut(new Action(ClosePopUp));
    }

    private void ClosePopUp()
    {
        PopUpManager.Instance.ClosePopUp();
    }
}
