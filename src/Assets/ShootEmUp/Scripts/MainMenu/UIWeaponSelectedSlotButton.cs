/*
 * Lets a weapon card buy its weapon with hard currency. SetGemsCount stores the weapon and price
 * and shows them. A press first raises the static Event_BigCardButtonPressed with the weapon name,
 * then asks HCSystem.TrySpendHC to spend the cost, handing it WeaponPurchased as the callback.
 * That callback records the weapon as purchased if it is not already and sends an analytics event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponSelectedSlotButton : MonoBehaviour
{
    public Image gemsImage;
    public Text costText;

    WeaponItem weaponData;
    int cost;

    public delegate void BigCardButtonDelegate(string id);
    public static event BigCardButtonDelegate Event_BigCardButtonPressed;
    /// <summary>
    /// Must run before ButtonPressed, because the press reads weaponData and cost set here.
    /// </summary>
    public void SetGemsCount(WeaponItem Weapon, int Cost)
    {
        weaponData = Weapon;
        cost = Cost;
        costText.text = Cost.ToString();
        gemsImage.enabled = true;
        costText.enabled = true;
    }

    public void ButtonPressed()
    {
        if (Event_BigCardButtonPressed != null)
        {
            Event_BigCardButtonPressed(weaponData.weaponName);
        }

        // Runs after the event, whether or not anyone listens.
        HCSystem.TrySpendHC(cost,weaponData.weaponName, WeaponPurchased);
    }

    void WeaponPurchased()
    {
        // The check keeps a weapon from being saved twice; the save takes a list, so a one-element
        // list is built.
        if (!GameManager.Instance.weaponLoader.PurchasedWeapon.Contains(weaponData.weaponName))
        {
            List<string> weaponpurchase = new List<string>();
            weaponpurchase.Add(weaponData.weaponName);
            GameManager.Instance.weaponLoader.SavePurchasedWeapons(weaponpurchase);
        }

        // Reports the spend with the cost as a string and the weapon name, under a label that
        // depends on the weapon's rarity.
        EventBuilder.Build(AdCategories.IS.WEAPONS_SHOP_MM, AnalyticsHelper.GetPurchaseWeaponRarity(weaponData.weaponRarety),
           AdLabels.IS.HARD_SINK, AdValues.IS.CURRENCY, new Dictionary<string, object>() { 
                { "currency", cost.ToString()},
                {"weapon-name",weaponData.weaponName},
            });
    
    }
}
