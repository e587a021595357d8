/*
 * Settings panel shown during gameplay: Open plays the entry animation of its animators,
 * RequestExitView plays their exit animation, and BackButton loads the pause panel.
 */
using UnityEngine;

public class SettingsGameplayPanel:GameplayPanel
{
    public SimpleObjectAnimator[] AnimationObjects;
    private bool hasExited;

    public SimpleObjectAnimator[] animationObjects { get; set; }

    public override void Open(string panelName, params object[] parameters)
    {
        base.Open(panelName, parameters);
        // animationObjects is only assigned here, from the inspector array, when that array is
        // non-empty; both play methods iterate it.
        if (AnimationObjects.Length > 0)
        {
            animationObjects = AnimationObjects;
            PlayEntryAnimation();
        }
    }

    public void BackButton()
    {
        MonoSingleton<PanelManager>.Instance.LoadPanel("Pause Panel");
    }

    public void RequestExitView()
    {
        hasExited = false;
        PlayExitAnimation();
    }

    public void OnEntryAnimationComplete(GameObject objectRef)
    {
    }

    public void OnExitAnimationComplete(GameObject objectRef)
    {
    }

    public void PlayEntryAnimation()
    {
        foreach (var animationObject in animationObjects)
        {
            animationObject.PlayEntryAnimation(0.1f);
        }
    }

    public void PlayExitAnimation()
    {
        foreach (var animationObject in animationObjects)
        {
            animationObject.PlayExitAnimation(0.0f);
        }
    }
}
