/*
 * Shows one weapon in a collection grid and reports taps on it. Init looks up the weapon's data
 * and icon through the shared weapon loader, optionally shows the weapon as a black silhouette
 * over a random background, and picks the rarity frame. SelectWeapon raises the static
 * Event_ButtonPressed with the weapon name, so every listener hears taps from every slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponCollectionSlot : MonoBehaviour
{
    public Image backgroundImage;
    public Image raretyImage;
    public Image weaponImage;

    public Sprite commonRarety;
    public Sprite rareRarety;
    public Sprite legendaryRarety;
    public Sprite[] backgrounds;

    /// <summary>
    /// Set by Init; SelectWeapon reads its name, so Init must run before the slot can be tapped.
    /// </summary>
    WeaponItem weapon;

    public delegate void ButtonPressedDelegate(string weapon);
    /// <summary>
    /// Static, so one subscription receives presses from all slot instances.
    /// </summary>
    public static event ButtonPressedDelegate Event_ButtonPressed;

    public void Init(string weaponName, bool hideWeaponGraphic = false)
    {
        weapon = GameManager.Instance.weaponLoader.GetWeaponData(weaponName);
        weaponImage.sprite = GameManager.Instance.weaponLoader.GetWeaponIcon(weaponName);

        // Passing true draws the silhouette; that happens only when hiding was requested and the
        // weapon is still locked, otherwise the icon is shown in full colour.
        SetUnlocked(hideWeaponGraphic && !weapon.unlocked);

        // A rarity outside these three cases leaves raretyImage with whatever sprite it already
        // had.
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

    public void SetUnlocked(bool isUnlocked)
    {
        // A true argument blackens the icon and shows a background; false restores white and hides
        // the background.
        if (isUnlocked)
        {
            weaponImage.color = Color.black;
            // Random.Range with int arguments excludes the upper bound, so the index runs from 0
            // to backgrounds.Length - 1.
            int random = Random.Range(0, backgrounds.Length);
            backgroundImage.sprite = backgrounds[random];
            backgroundImage.gameObject.SetActive(true);
        }
        else
        {
            weaponImage.color = Color.white;
            backgroundImage.gameObject.SetActive(false);
        }

    }

    public void SelectWeapon()
    {
        if (Event_ButtonPressed != null)
        {
            Event_ButtonPressed(weapon.weaponName);
        }
    }
}
