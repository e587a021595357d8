/*
 * Base class for UI cards that caches the card's RectTransform and requires subclasses to
 * implement SelectCard.
 */
using UnityEngine;

public abstract class UICardBase : MonoBehaviour
{
    RectTransform rectTransform;

    public RectTransform MyRectTransform
    {
        get
        {
            return this.rectTransform;
        }
    }
    /// <summary>
    /// Subclasses that override Awake must call this, or MyRectTransform stays null.
    /// </summary>
    protected virtual void Awake()
    {
        // The cast throws if the object has a plain Transform, so cards must sit under a Canvas.
        this.rectTransform = (RectTransform)transform;
    }

    public abstract void SelectCard();
}
