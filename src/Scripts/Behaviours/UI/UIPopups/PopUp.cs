/*
 * Base class for pop-ups owned by a PopUpManager. Init must run first: it reparents the pop-up
 * under the manager, stretches it to fill that parent, and stores the game and pop-up manager
 * references that subclasses use. Open records the id, texts and callbacks, activates the object,
 * disables any PopupScreenName component and logs the object's name as a UI screen. Close raises
 * the static Event_PopUpClosedWithId with the stored id, and can log the last screen first.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class PopUp : MonoBehaviour {

	public string popup;
    public string title = string.Empty;
    public string message = string.Empty;
    public Action popupCloseAction;
    public Action popupYesAction;
	protected GameManager gameManager;
	protected PopUpManager popupManager;

    RectTransform rectTransform;

    public RectTransform UIRectTransform
    {
        get
        {
            return rectTransform;
        }
    }

    public void Init (GameManager gameManager, PopUpManager popupManager)
    {	
        rectTransform = transform as RectTransform;
        rectTransform.SetParent(popupManager.transform);
        rectTransform.SetAsLastSibling();

        rectTransform.anchoredPosition = Vector3.zero;
        rectTransform.localScale = Vector3.one;
        // Zero offsets with anchors at 0 and 1 make the rect fill its parent exactly.
        rectTransform.offsetMax = Vector2.zero;
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;

		this.gameManager = gameManager;
		this.popupManager = popupManager;
    }

	/// <summary>
	/// Static, so one subscription hears closes from every pop-up, told apart by the id argument.
	/// </summary>
	public static event PopUpDelegate Event_PopUpClosedWithId;
	public delegate void PopUpDelegate(string id);

    public virtual void Open(string id, string Title, string Message, Action closeAction = null, Action yesAction = null)
    {
		popup = id;
        title = Title;
        message = Message;
        popupCloseAction = closeAction;
        popupYesAction = yesAction;
        gameObject.SetActive(true);

        var screenNameRef = GetComponent<PopupScreenName>();
        if(screenNameRef != null)
        {
            screenNameRef.enabled = false;
        }

        AnalyticsHelper.LogUIScreen(transform.name);
    }

    public virtual void Close()
    {
        EventBuilder.Build(ScreenNames.lastScreen);
		// The null check skips raising the event when nothing is subscribed.
		if (Event_PopUpClosedWithId != null) {Event_PopUpClosedWithId(popup);}
    }

    /// <summary>
    /// Lets a subclass close without logging the previous screen, as InfoPopup does by passing
    /// false.
    /// </summary>
    public virtual void Close(bool logPreviousScreen)
    {
        if (logPreviousScreen) 
            EventBuilder.Build(ScreenNames.lastScreen);

        if (Event_PopUpClosedWithId != null) { Event_PopUpClosedWithId(popup); }
    }
}
