/*
 * Controls the locked third weapon slot in the menu. Init stores the manager and subscribes to
 * slot-unlock events, and OnDestroy cancels that listener. Open must run before
 * OnTransitionComplete, because it loads the owned weapons and the permanent unlock flag. The lock
 * is shown only to players who own more than two weapons. Tapping it opens the unlock popup, and a
 * slot-unlock event plays the permanent unlock animation once the slot is unlocked permanently or
 * temporarily.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponMetallicSlotUnlock : MonoBehaviour, EventListener
{
    private const string UNLOCK_PERMANENT_KEY = "unlock_permanent";
    private const string UNLOCK_KEY = "unlock";

    private bool slotIsUnlocked;

    public Animator animator;
    public Button unlockButton;

    private MainMenuManager mainMenuManager;
    private PlayAudioOnAnimator animAudio;
    private List<string> ownedWeapons;

    void OnDestroy()
    {
        Eve.CancelListener(this, "WeaponMetallicSlotUnlock");
    }

    public void Init(MainMenuManager mainMenuManager)
    {
        this.mainMenuManager = mainMenuManager;

        Eve.Listen<E_SlotUnlock>(UnlockSlot, this);
        // The button stays disabled until the unlock animation has been triggered in
        // OnTransitionComplete.
        unlockButton.interactable = false;
        animAudio = GetComponent<PlayAudioOnAnimator>();
    }

    public void Open()
    {
        slotIsUnlocked = mainMenuManager.GameManager.gameLoader.GameData.slotIsUnlocked;

        ownedWeapons = mainMenuManager.GameManager.weaponLoader.GetUnLockedWeapons(true);

        // With two or fewer weapons the lock is left alone. With more, an unlocked slot (permanent
        // or temporary) hides the lock visual.
        if (ownedWeapons.Count > 2)
        {
            if (slotIsUnlocked || mainMenuManager.GameManager.inventory.slotIsTemporaryUnlocked)
            {
                animator.gameObject.SetActive(false);
            }
        }
    }

    #region AnimationEvents
    public void OnTransitionComplete()
    {
        // The interactable check makes the trigger fire only once, since the same block enables
        // the button.
        if (ownedWeapons.Count > 2 && unlockButton.interactable == false)
        {
            // Fires when either flag is false, that is, unless the slot is unlocked both
            // permanently and temporarily.
            if (slotIsUnlocked == false || mainMenuManager.GameManager.inventory.slotIsTemporaryUnlocked == false)
            {
                animator.SetTrigger(UNLOCK_KEY);
                unlockButton.interactable = true;
            }
        }
    }
    #endregion

    #region Button Action

    public void TryToUnlockSlot()
    {
        if (animAudio != null)
            animAudio.PlayAudioFromAnimatorByIndex(0);

        mainMenuManager.GameManager.views.popUpManager.LoadPopUp("Unlock Slot Popup", string.Empty, string.Empty);
        AnalyticsHelper.WeaponSelect(AdActions.IS.SLOT_UNLOCK);
    }

    public void ManualUnlock()
    {
        animator.gameObject.SetActive(false);
    }
    #endregion

    private void UnlockSlot(BaseEvent bEvent)
    {
        // The flag is read again, because the event may arrive after the popup changed the saved
        // game data.
        this.slotIsUnlocked = this.mainMenuManager.GameManager.gameLoader.GameData.slotIsUnlocked;
        if (this.slotIsUnlocked || this.mainMenuManager.GameManager.inventory.slotIsTemporaryUnlocked)
        {
            animator.SetTrigger(UNLOCK_PERMANENT_KEY);
        }
    }
}
