/*
 * Error pop-up that plays a sound on open and shows the close and yes buttons only when the
 * matching callback is given. It hides the title row when the title is null or empty and fills
 * both texts. Yes runs the yes callback and then closes through the PopUpManager singleton. Close
 * closes first, then invokes any close callback, then runs the base close logging.
 */
using UnityEngine;
using UnityEngine.UI;

public class ErrorPopUp : PopUp
{
    public Text textComponent;
    public Text titleComponent;
    public GameObject closeButton;
    public GameObject yesButton;

    public override void Open(string ID, string Title, string Message = "", System.Action closeAction = null, System.Action yesAction = null)
    {
        base.Open(ID, Title, Message, closeAction, yesAction);
        PrefabMonoSingleton<GameManager>.Instance.soundManager.PlayFXSound(UIAudio.Popup);

        if (closeAction == null)
        {
            closeButton.SetActive(false);
        }
        else
        {
            closeButton.SetActive(true);
        }

        if (yesAction == null)
        {
            yesButton.SetActive(false);
        }
        else
        {
            yesButton.SetActive(true);
        }

        // The title's parent object is the row that gets toggled; the branch below decides whether
        // it is shown.
        titleComponent.transform.parent.gameObject.SetActive(false);
        if (!string.IsNullOrEmpty(title))
        {
            titleComponent.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            titleComponent.transform.parent.gameObject.SetActive(false);
        }

        textComponent.text = message;
        titleComponent.text = title;
    }

    /// <summary>
    /// Static, so the pop-up can be closed without holding a reference to this instance.
    /// </summary>
    public static void CloseError()
    {
        MonoSingleton<PopUpManager>.Instance.ClosePopUp();
    }

    public void Yes()
    {
        PrefabMonoSingleton<GameManager>.Instance.soundManager.PlayFXSound(UIAudio.Positive);

        if (popupYesAction != null)
        {
            popupYesAction();
        }

        CloseError();
    }

    public override void Close()
    {
        PrefabMonoSingleton<GameManager>.Instance.soundManager.PlayFXSound(UIAudio.Negative);

        if (popupCloseAction != null)
        {
            // The pop-up is closed before the close callback runs.
            CloseError();
            popupCloseAction();
        }
        else
        {
            CloseError();
        }

        // Logs the last screen and raises the closed event with this pop-up's id.
        base.Close();
    }
}
