/*
 * Entry snaps the element to scale zero and tweens it up to its shown scale. Exit tweens it down
 * to zero. The shown scale is captured once, on the first play of either kind. When a tween
 * finishes, the element looks up the nearest IHaveSimpleAnimation on itself or a parent and
 * reports its own GameObject to it.
 */
using UnityEngine;

//Scales a UI element in and out, then tells the panel above it (IHaveSimpleAnimation)
public class SimpleObjectAnimator : MonoBehaviour
{
    public float duration = 0.25f;
    public LeanTweenType entryEase = LeanTweenType.easeOutBack;
    public LeanTweenType exitEase = LeanTweenType.easeInQuad;

    private Vector3 shownScale;
    private bool hasShownScale;

    public void PlayEntryAnimation(float delay)
    {
        // This must run before the scale is zeroed, or the first entry would remember zero as the
        // shown size.
        SaveShownScale();
        transform.localScale = Vector3.zero;
        // The delay lets a panel stagger its elements. Completion fires only after delay plus
        // duration.
        LeanTween.scale(gameObject, shownScale, duration).setEase(entryEase).setDelay(delay).setOnComplete(EntryComplete);
    }

    public void PlayExitAnimation(float delay)
    {
        SaveShownScale();
        LeanTween.scale(gameObject, Vector3.zero, duration).setEase(exitEase).setDelay(delay).setOnComplete(ExitComplete);
    }

    private void SaveShownScale()
    {
        if (!hasShownScale)
        {
            //Elements that wait hidden at scale zero grow to their normal size
            shownScale = transform.localScale == Vector3.zero ? Vector3.one : transform.localScale;
            hasShownScale = true;
        }
    }

    private void EntryComplete()
    {
        // The owner is looked up on every completion rather than cached. With no owner, the tween
        // simply ends.
        IHaveSimpleAnimation owner = GetComponentInParent<IHaveSimpleAnimation>();
        if (owner != null)
        {
            owner.OnEntryAnimationComplete(gameObject);
        }
    }

    private void ExitComplete()
    {
        IHaveSimpleAnimation owner = GetComponentInParent<IHaveSimpleAnimation>();
        if (owner != null)
        {
            owner.OnExitAnimationComplete(gameObject);
        }
    }
}
