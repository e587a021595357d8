/*
 * Base pop-up panel holding a title, a message and optional close and yes callbacks. Init
 * reparents it under a canvas as the top sibling and resets its position, scale and size. Open
 * stores the texts and callbacks, then activates the GameObject.
 */
using UnityEngine;
using System;

public class UIPopUpPanelBase : MonoBehaviour
{

    public string title = string.Empty;
    public string message = string.Empty;
    public Action popupCloseAction;
    public Action popupYesAction;

    RectTransform rectTransform;

    public RectTransform UIRectTransform
    {
        get
        {
            return rectTransform;
        }
    }

    public void Init(Transform canvas)
    {
        rectTransform = transform as RectTransform;
        rectTransform.SetParent(canvas);
        // Being the last sibling makes it draw above the other children of the canvas.
        rectTransform.SetAsLastSibling();

        rectTransform.anchoredPosition = Vector3.zero;
        rectTransform.localScale = Vector3.one;
        // With a zero sizeDelta, the rect takes exactly the area spanned by its anchors.
        rectTransform.sizeDelta = Vector3.zero;
    }

    public virtual void Open(string Title, string Message = "", Action closeAction = null, Action yesAction = null)
    {
        title = Title;
        message = Message;
        popupCloseAction = closeAction;
        popupYesAction = yesAction;
        gameObject.SetActive(true);
    }
}
