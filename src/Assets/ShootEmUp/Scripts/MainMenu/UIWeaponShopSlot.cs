/*
 * Draws one weapon tile in the daily shop and forwards taps to the shop. SetCard fills the icon,
 * the price taken from the weapon's rarity, the locked or unlocked background and the rarity
 * frame. WeaponShop calls SetUnlockedState again after a purchase and finds slots through the
 * Weapon property.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponShopSlot : MonoBehaviour
{
    public Image raretyImage;
    public Image weaponImage;
    public Text gemsCount;
    public Sprite commonRarety;
    public Sprite rareRarety;
    public Sprite legendaryRarety;
    public GameObject unlockedBackground;
    public GameObject lockedBackground;

    WeaponItem weapon;
    WeaponShop weaponShop;


    /// <summary>
    /// Must run before SelectWeapon or Weapon is used, since it sets the weapon and shop they read.
    /// </summary>
    public void SetCard(GameManager gameManager, WeaponShop weaponShop, WeaponItem Weapon, bool hideWeaponGraphic = false)
    {
        this.weaponShop = weaponShop;
        weapon = Weapon;
        weaponImage.sprite = gameManager.weaponLoader.GetWeaponIcon(Weapon.weaponName);
        // The displayed price depends only on rarity, so all weapons of one rarity show the same
        // cost.
        gemsCount.text = HCSystem.HCCostFromRarity(weapon.weaponRarety).ToString();
        SetUnlockedState(weapon.unlocked);

        

        // The icon is blackened only for a locked weapon when hiding is requested; nothing here
        // sets the colour back to white.
        if (hideWeaponGraphic && !weapon.unlocked)
        {
            weaponImage.color = Color.black;
        }

        switch (weapon.weaponRarety)
        {
            case Rarety.COMMON:
                raretyImage.sprite = commonRarety;
                break;
            case Rarety.RARE:
                raretyImage.sprite = rareRarety;
                break;
            case Rarety.LEGENDARY:
                raretyImage.sprite = legendaryRarety;
                break;
        }
    }

    /// <summary>
    /// Exactly one of the two backgrounds is active after each call.
    /// </summary>
    public void SetUnlockedState(bool unlockState)
    {
        if (unlockState)
        {
            unlockedBackground.SetActive(true);
            lockedBackground.SetActive(false);
        }
        else
        {
            unlockedBackground.SetActive(false);
            lockedBackground.SetActive(true);
        }
    }

    public void SelectWeapon()
    {
        weaponShop.SelectWeapon(weapon.weaponName);
    }

    /// <summary>
    /// Lets WeaponShop match slots by weapon name, as in PurchaseWeapon's Find.
    /// </summary>
    public WeaponItem Weapon
    {
        get
        {
            return weapon;
        }
    }
}
