using System;
using System.Collections;
using UnityEngine;

// Shows the main menu tutorial's pointer popups (its MainMenuTutorialPopupID children), one at a time,
// over the target the player has to tap next.
public class MainMenuTutorialPopupManager : MonoBehaviour
{
    private MainMenuTutorialPopupID[] popups;
    private MainMenuTutorialPopupID activePopup;
    private Action onTap;

    /// <summary>
    /// Shows the popup with the given ID after delay seconds; onTap runs when its target is tapped.
    /// </summary>
    public void UpdatePopup(TutorialOverlayBehavior.OverlayID id, string text, int delay, Action onTap, MainMenuTutorialPopupID.AnimationTypes animationType)
    {
        ClosePopUP();

        if (delay > 0)
        {
            StartCoroutine(ShowPopupAfter(delay, id, text, onTap, animationType));
        }
        else
        {
            ShowPopup(id, text, onTap, animationType);
        }
    }

    public void ClosePopUP()
    {
        StopAllCoroutines();
        onTap = null;

        if (activePopup != null)
        {
            activePopup.gameObject.SetActive(false);
            activePopup = null;
        }
    }

    /// <summary>
    /// Called by UI Event: the player tapped the highlighted target.
    /// </summary>
    public void OnTargetTapped()
    {
        if (activePopup != null && onTap != null)
        {
            onTap();
        }
    }

    IEnumerator ShowPopupAfter(float delay, TutorialOverlayBehavior.OverlayID id, string text, Action onTap, MainMenuTutorialPopupID.AnimationTypes animationType)
    {
        yield return new WaitForSeconds(delay);
        ShowPopup(id, text, onTap, animationType);
    }

    void ShowPopup(TutorialOverlayBehavior.OverlayID id, string text, Action onTap, MainMenuTutorialPopupID.AnimationTypes animationType)
    {
        if (popups == null)
        {
            popups = GetComponentsInChildren<MainMenuTutorialPopupID>(true);
        }

        foreach (MainMenuTutorialPopupID popup in popups)
        {
            if (popup.ID == id)
            {
                activePopup = popup;
                this.onTap = onTap;
                popup.UpdateText(text);
                popup.PlayAnimation(animationType);
                return;
            }
        }
    }
}
