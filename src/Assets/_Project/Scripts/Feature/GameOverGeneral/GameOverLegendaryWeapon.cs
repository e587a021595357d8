/*
 * On the game-over screen, offers one randomly chosen locked legendary weapon, shows its icon,
 * name, cost and three stat bars, and sells it for hard currency. Init must run first, because it
 * sets the weapon, cost and game manager that PurchaseWeapon and the WeaponPurchased callback use.
 * After a successful spend, the weapon is saved as purchased, an analytics event is logged and the
 * obtained-weapon panel opens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameOverLegendaryWeapon : MonoBehaviour
{
    public Image weaponIcon;
    public Text weaponName;
    public Button purchaseButton;
    public Text costText;
    public Image damage;
    public Image speed;
    public Image durability;

    int cost;
    string selectedWeapon;
    GameManager gameManager;

    public void Init(GameManager gameManager)
    {
        this.gameManager = gameManager;
        List<string> legendaryWeapons = gameManager.weaponLoader.GetLockedWeaponsByRarety(Rarety.LEGENDARY);
        // When no locked legendary weapons are left, the offer hides itself.
        if(legendaryWeapons.Count > 0)
        {
            // Random.Range with int bounds excludes the maximum, so the index always falls inside
            // the list.
            int random = Random.Range(0, legendaryWeapons.Count);
            selectedWeapon = legendaryWeapons[random];
            cost = HCSystem.HCCostFromRarity(Rarety.LEGENDARY);
            costText.text = cost.ToString();
            weaponName.text = selectedWeapon;
            weaponIcon.sprite = gameManager.weaponLoader.GetWeaponIcon(selectedWeapon);
            WeaponItem weaponStats = gameManager.weaponLoader.GetWeaponData(selectedWeapon);
            damage.fillAmount = CalculateFillBar(weaponStats.damage, 0f, 43f);
            speed.fillAmount = CalculateFillBar(weaponStats.moveSpeed, -33f, 50f);
            durability.fillAmount = CalculateFillBar(weaponStats.durability, 7f, 30f);
            damage.color = SetFillBarColor(damage.fillAmount);
            speed.color = SetFillBarColor(speed.fillAmount);
            durability.color = SetFillBarColor(durability.fillAmount);
        }else
        {
            gameObject.SetActive(false);
        }
    }

    public void PurchaseWeapon()
    {
       HCSystem.TrySpendHC(cost, selectedWeapon, WeaponPurchased);
    }

    /// <summary>
    /// Values above 0.66 are green, above 0.33 up to 0.66 orange, and 0.33 or less red. For
    /// example, a 0.5 fill is orange.
    /// </summary>
    Color SetFillBarColor(float value)
    {
        if(value > 0.66)
        {
            return Color.green;
        } else if((value > 0.33) && (value <= 0.66))
        {
            return new Color(255 / 255f, 165 / 255f, 0);
        }

        return Color.red;
    }

    /// <summary>
    /// Maps the value linearly so that Min gives 0 and Max gives 1. For example, damage 21.5 on 0
    /// to 43 gives (21.5 / 43) * 100 = 50, then 50 / 100 = 0.5.
    /// </summary>
    float CalculateFillBar(float value, float Min, float Max)
    {
        float calculatedValue = (value - Min) / (Max - Min) * 100;
        return (calculatedValue / 100) * 1;
    }

    void WeaponPurchased()
    {
        if (!gameManager.weaponLoader.PurchasedWeapon.Contains(selectedWeapon))
        {
            List<string> purchasedWeapon = new List<string>();
            purchasedWeapon.Add(selectedWeapon);
            gameManager.weaponLoader.SavePurchasedWeapons(purchasedWeapon);
        }

        EventBuilder.Build(AdCategories.IS.GAME_OVER_STORY_GP, AnalyticsHelper.GetPurchaseWeaponRarity(Rarety.LEGENDARY), 
            AdLabels.IS.HARD_SINK, AdValues.IS.CURRENCY, new Dictionary<string, object>()
            {
                { "currency", cost.ToString() },
                { "weapon-name", selectedWeapon }
            });

        gameObject.SetActive(false);
        gameManager.views.panelManager.LoadPanel("Weapon Obtained Panel", selectedWeapon);
    }
}
