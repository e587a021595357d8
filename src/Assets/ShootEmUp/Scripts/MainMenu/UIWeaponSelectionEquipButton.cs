/*
 * Equips a stored weapon into a stored slot when pressed, by passing both to
 * WeaponSelection.WeaponEquiped, then sends an analytics event with the weapon name and slot
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponSelectionEquipButton : MonoBehaviour
{
    public Text equipText;
    WeaponSelection weaponSelection;
    string weapon;
    int slotIndex;

    /// <summary>
    /// Must be called before ButtonPressed; it also reveals the button's label.
    /// </summary>
    public void Init(WeaponSelection weaponSelection,string Weapon, int slotIndex)
    {
        this.weaponSelection = weaponSelection;
        this.slotIndex = slotIndex;
        weapon = Weapon;
        equipText.enabled = true;     
       
    }

    public void ButtonPressed()
    {
        weaponSelection.WeaponEquiped(weapon, slotIndex);

        AnalyticsHelper.WeaponEquip(AdActions.IS.SLOT_UNEQUIP, AdLabels.IS.SLOT, new System.Collections.Generic.Dictionary<string, object>() { 
                {"weapon-name", weapon },
                {"slotPosition", slotIndex},
            });
    }
}
