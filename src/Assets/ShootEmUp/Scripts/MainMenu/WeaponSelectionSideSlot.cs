/*
 * Draws one equipment slot in the side column of the weapon selection panel. Activate shows the
 * weapon the saved game has in this slot; EquipWeapon and UnEquipWeapon swap between the weapon
 * thumbnail and the slot name. Taps go back to WeaponSelection.ChooseSlot, or open the unlock
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponSelectionSideSlot : MonoBehaviour
{
    public Image thumbnail;
    public Image lockImage;
    public Text slotName;
    public Image slotCardOverlay;

    int slot;

    MainMenuManager mainMenuManager;
    WeaponSelection weaponSelection;

    public void Init(MainMenuManager mainMenuManager,WeaponSelection weaponSelection, int slot)
    {
        this.mainMenuManager = mainMenuManager;
        this.weaponSelection = weaponSelection;
        this.slot = slot;
    }

    /// <summary>
    /// The thumbnail is hidden first, so an empty slot stays hidden, since EquipWeapon only shows
    /// it for a non-empty name.
    /// </summary>
    public void Activate(int selectedSlot)
    {
        thumbnail.enabled = false;
        EquipWeapon(mainMenuManager.GameManager.gameLoader.EquipedWeapons[slot]);
    }

    public void ShowOverlay(bool show)
    {
        slotCardOverlay.enabled = show;
    }

    /// <summary>
    /// Passing true hides the lock image; false shows it.
    /// </summary>
    public void UnlockSlot(bool unlock)
    {
        lockImage.enabled = !unlock;
    }

    /// <summary>
    /// button method
    /// </summary>
    public void ChooseSlot()
    {
        
        weaponSelection.ChooseSlot(slot);

    }

    /// <summary>
    /// button method
    /// </summary>
    public void UnlockSlot()
    {
        // Only opens the popup; the unlock is handled elsewhere, through the E_SlotUnlock event
        // that WeaponSelection listens for.
        mainMenuManager.GameManager.views.popUpManager.LoadPopUp("Unlock Slot Popup", string.Empty, string.Empty, null, null);

    }

    /// <summary>
    /// A null or empty name only hides the overlay and leaves the slot name and lock as they were.
    /// </summary>
    public void EquipWeapon(string weaponName)
    {
        ShowOverlay(false);
        if (!string.IsNullOrEmpty(weaponName))
        {
            thumbnail.sprite = mainMenuManager.GameManager.weaponLoader.GetWeaponIcon(weaponName);
            slotName.enabled = false;
            thumbnail.enabled = true;
            lockImage.enabled = false;
        }
    }

    /// <summary>
    /// Shows the slot name in place of the thumbnail and hides the lock image.
    /// </summary>
    public void UnEquipWeapon()
    {
        slotName.enabled = true;
        thumbnail.enabled = false;
        lockImage.enabled = false;      
    }

    
}
