using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Buys the weapon currently shown in the shop's big card. Init stores the game manager and shop
/// and grabs the Button, so it must run before SetGemsCount, which toggles that Button. When
/// HCSystem invokes the WeaponPurchased callback, the shop records the purchase, push-notification
/// tags get the rarity and current hard-currency balance, analytics logs the spend, and the "Weapon
/// Obtained Panel" opens for that weapon.
/// </summary>
public class UIWeaponShopPurchaseButton : MonoSingleton<UIWeaponShopPurchaseButton>
{
    public Image gemsImage;
    public Text costText;
    public Text owned;

    Button purchaseButton;
    WeaponItem weaponData;
    int cost;

    GameManager gameManager;
    WeaponShop weaponShop;

    public void Init(GameManager gameManager, WeaponShop weaponShop)
    {
        this.gameManager = gameManager;
        this.weaponShop = weaponShop;
        purchaseButton = GetComponent<Button>();
        purchaseButton.interactable = true;

    }
    /// <summary>
    /// Stores the weapon and price for a later press, then sets the visuals: an unlocked weapon
    /// shows "owned" with no price and cannot be pressed, a locked one shows the price and can be
    /// bought.
    /// </summary>
    public void SetGemsCount(WeaponItem Weapon, int Cost)
    {
        weaponData = Weapon;
        cost = Cost;
        costText.text = Cost.ToString();
        gemsImage.enabled = true;
        costText.enabled = true;


        if (Weapon.unlocked)
        {
            owned.enabled = true;
            costText.enabled = false;
            gemsImage.enabled = false;
            purchaseButton.interactable = false;
        }
        else
        {
            owned.enabled = false;
            costText.enabled = true;
            gemsImage.enabled = true;
            purchaseButton.interactable = true;
        }

    }

    public void ButtonPressed()
    {
        HCSystem.TrySpendHC(cost, weaponData.weaponName, WeaponPurchased);
    }

    void WeaponPurchased()
    {
        // Updates saved data and the matching shop slot before any tags or panels are sent out.
        weaponShop.PurchaseWeapon(weaponData.weaponName);

        OneSignalHandler.RegisterTag(OneSignalHandler.handledTags.WEAPON_PURCHASERS,
            weaponData.weaponRarety.ToString().ToLower());

        // The balance is read after the purchase callback, so the tag carries the balance held at
        // that moment.
        OneSignalHandler.RegisterTag(OneSignalHandler.handledTags.HC_COUNT,
            gameManager.gameLoader.GameData.currentHardCurrency.ToString());

        EventBuilder.Build(AdCategories.IS.WEAPONS_SHOP_MM, AnalyticsHelper.GetPurchaseWeaponRarity(weaponData.weaponRarety),
           AdLabels.IS.HARD_SINK, AdValues.IS.CURRENCY, new Dictionary<string, object>() {
                { "currency", cost.ToString()},
                {"weapon-name", weaponData.weaponName},
            });

        gameManager.views.panelManager.LoadPanel("Weapon Obtained Panel", weaponData.weaponName);

    }
}
