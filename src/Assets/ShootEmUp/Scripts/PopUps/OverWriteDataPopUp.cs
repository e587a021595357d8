/*
 * Asks whether to replace local data with the online copy. DownloadData tells the user handler to
 * overwrite and then closes; Close always tells it not to overwrite, so choosing download sends
 * true and then false, in that order. Closing animates out and then closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverWriteDataPopUp : PopUp
{
    public PopUpAnimation popUpAnimation;

    private void Start()
    {
        popUpAnimation.AnimationIn();
    }

    public void DownloadData()
    {
        gameManager.amazonManager.userHandler.OvewriteData(true);
        Close();
    }

    public override void Close()
    {
        popUpAnimation.AnimationOut(ClosePopUp);
        // Runs on every close, including the one DownloadData triggers right after sending true.
        gameManager.amazonManager.userHandler.OvewriteData(false);
        base.Close();
    }

    private void ClosePopUp()
    {
        MonoSingleton<PopUpManager>.Instance.ClosePopUp();
    }
}
