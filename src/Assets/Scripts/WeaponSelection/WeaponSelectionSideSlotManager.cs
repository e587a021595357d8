/*
 * Manages the side equipment slots. Init gives each slot its index, and Open activates all slots
 * for the selected index, sets the selection overlay and gates the third slot on the inventory's
 * permanent or temporary unlock. The other calls equip a weapon into a slot, move the overlay or
 * unlock a slot.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class WeaponSelectionSideSlotManager : MonoBehaviour
{
    public WeaponSelectionSideSlot[] sideSlots;
    
    bool unlocked;
    
    MainMenuManager mainMenuManager;
    
    public void Init(MainMenuManager mainMenuManager, WeaponSelection weaponSelection)
    {
        this.mainMenuManager = mainMenuManager;
        for (int i = 0; i < sideSlots.Length; i++)
        {
            sideSlots[i].Init(mainMenuManager, weaponSelection, i);
        }
    }

    public void Open(int selectedSlot)
    {
        for(int i = 0; i < sideSlots.Length; i++)
        {
            sideSlots[i].Activate(selectedSlot);
			// Runs inside the loop, so the full overlay pass repeats once per slot.
			ChooseSlot(selectedSlot);

            // Index 2 is the lockable slot; it stays locked unless either inventory flag is set.
            if(i == 2)
            {

                bool isUnLocked = mainMenuManager.GameManager.inventory.SlotIsUnlocked;
                bool isUnlockedTemporarily = mainMenuManager.GameManager.inventory.slotIsTemporaryUnlocked;

                if(isUnLocked || isUnlockedTemporarily)
                {
                    sideSlots[i].UnlockSlot(true);
                }
                else
                {
                    sideSlots[i].UnlockSlot(false);
                }
            }
        }
    }
    public void ChooseSlot(int selectedSlot)
    {
        SetOverlay(selectedSlot);
    }
    public void AddWeaponToSlot(int selectedSlot, string weaponName)
    {
        // selectedSlot must be a valid index into sideSlots.
        sideSlots[selectedSlot].EquipWeapon(weaponName);
    }

    public void RefreshSlots(int selectedSlot)
    {
        // Only the selected index shows the overlay; an out-of-range index hides all of them.
        for (int i = 0; i < sideSlots.Length; i++)
        {
            if (selectedSlot == i)
            {
                sideSlots[i].ShowOverlay(true);
            }
            else
            {
                sideSlots[i].ShowOverlay(false);
            }    
        }

    }

    public void UnlockSlot(int slotIndex)
    {
        sideSlots[slotIndex].UnlockSlot(true);
        RefreshSlots(slotIndex);
    }

    void SetOverlay(int selectedSlot)
    {
        for (int i = 0; i < sideSlots.Length; i++)
        {
            // Unlike RefreshSlots, this also re-activates every slot for the selection.
            sideSlots[i].Activate(selectedSlot);
            if (i == selectedSlot)
            {
                sideSlots[i].ShowOverlay(true);
            }
            else
            {
                sideSlots[i].ShowOverlay(false);
            }
        }
    }
}
