/*
 * Shows one equipped-weapon slot with the weapon's icon, name, rarity frame and three stat bars,
 * and lets the player unequip it or pick a weapon for it. Init must run first, because SetCard and
 * UnEquipWeapon reach the game manager through the stored MainMenuManager and use the stored slot
 * index. Each stat is scaled between a fixed minimum and maximum into a fill amount, which then
 * picks a red, orange or green bar colour.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WeaponEquipSlot : MonoBehaviour
{
    public Image weaponImage;
    public Image weaponRarety;
    public Image damage;
    public Image speed;
    public Image durability;

    public Sprite commonBackground;
    public Sprite rareBackground;
    public Sprite legendaryBackground;

    public Text weaponName;
    public GameObject unequipPart;

    int slotIndex;
    MainMenuManager mainMenuManager;
    SlotSelectionPanel slotSelectionPanel;

    /// <summary>
    /// Slot is the index into the inventory's weapon array that this card stands for.
    /// </summary>
    public void Init(SlotSelectionPanel slotSelectionPanel, MainMenuManager mainMenuManager, int Slot)
    {
        this.slotSelectionPanel = slotSelectionPanel;
        this.mainMenuManager = mainMenuManager;
        slotIndex = Slot;
    }

    public void SetCard(string WeaponID)
    {
        WeaponItem weaponData = mainMenuManager.GameManager.weaponLoader.GetWeaponData(WeaponID);

        weaponImage.sprite = mainMenuManager.GameManager.weaponLoader.GetWeaponIcon(WeaponID);
        weaponName.text = weaponData.weaponName;

        // Example: damage 21.5 gives (21.5 - 0) / 43 = 0.5; moveSpeed 0 gives (0 + 33) / 83 ≈
        // 0.40; durability 18.5 gives (18.5 - 7) / 23 = 0.5.
        damage.fillAmount = CalculateFillBar(weaponData.damage, 0, 43);
        speed.fillAmount = CalculateFillBar(weaponData.moveSpeed, -33, 50);
        durability.fillAmount = CalculateFillBar(weaponData.durability, 7, 30);

        // The colours are read back from fillAmount, which Image keeps between 0 and 1, so an
        // out-of-range stat still maps to red or green.
        damage.color = SetFillBarColor(damage.fillAmount);
        speed.color = SetFillBarColor(speed.fillAmount);
        durability.color = SetFillBarColor(durability.fillAmount);

        switch (weaponData.weaponRarety)
        {
            case Rarety.COMMON:
                weaponRarety.sprite = commonBackground;
                break;
            case Rarety.RARE:
                weaponRarety.sprite = rareBackground;
                break;
            case Rarety.LEGENDARY:
                weaponRarety.sprite = legendaryBackground;
                break;
        }
        // Setting a card shows the rarity frame and hides the unequip view, the reverse of
        // UnEquipWeapon.
        weaponRarety.gameObject.SetActive(true);
        unequipPart.SetActive(false);
    }

    /// <summary>
    /// Changes the visuals first, then logs the slot position as a string, and only then clears the
    /// slot in the inventory.
    /// </summary>
    public void UnEquipWeapon()
    {
        unequipPart.SetActive(true);
        weaponRarety.gameObject.SetActive(false);

        string weaponName = mainMenuManager.GameManager.inventory.Weapons[slotIndex];

        AnalyticsHelper.WeaponEquip(AdActions.IS.SLOT_UNEQUIP, AdLabels.IS.SLOT, new System.Collections.Generic.Dictionary<string, object>() { 
            { "slotPosition", slotIndex.ToString() },
            
            });


        mainMenuManager.GameManager.inventory.UnEquipWeapon(slotIndex);
    }

    public void ChooseSlot()
    {
        slotSelectionPanel.OpenWeaponSelectionPanel(slotIndex);
    }

    /// <summary>
    /// Above 0.66 is green, above 0.33 is orange, anything else is red; for example 0.5 is orange
    /// and exactly 0.66 is still orange.
    /// </summary>
    Color SetFillBarColor(float value)
    {
        if (value > 0.66f)
        {
            return Color.green;
        }
        else if (value > 0.33f)
        {
            return new Color32(255, 165, 0, 255);
        }

        return Color.red;
    }

    /// <summary>
    /// Multiplying by 100 and dividing by 100 cancels out, so the result is (value - Min) / (Max -
    /// Min): 0 at Min, 1 at Max.
    /// </summary>
    float CalculateFillBar(float value, float Min, float Max)
    {
        float currentValue = ((value - Min) / (Max - Min)) * 100;
        return (currentValue / 100) * 1f;
    }
}
