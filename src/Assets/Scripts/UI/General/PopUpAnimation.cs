/*
 * Scales a popup from five times its size down to normal on AnimationIn, after delay. AnimationOut
 * scales it back up and calls closeAction when the tween ends. Awake sets the enlarged scale
 * first, so the popup is never shown at normal size before the tween.
 */
using UnityEngine;

public class PopUpAnimation : MonoBehaviour
{
    Vector3 initialScale = new Vector3(5,5,1);
    Vector3 targetScale = Vector3.one;
    public LeanTweenType animationType;
    public float delay = 0.1f;

    float speed = 0.2f;

    private void Awake()
    {
        transform.localScale = initialScale;
    }

    public void AnimationIn()
    {
        LeanTween.scale(gameObject, targetScale, speed).setEase(animationType).setDelay(delay);
    }

    public void AnimationOut(System.Action closeAction)
    {
        LeanTween.scale(gameObject, initialScale, speed).setEase(animationType).setOnComplete(closeAction);
    }
}
