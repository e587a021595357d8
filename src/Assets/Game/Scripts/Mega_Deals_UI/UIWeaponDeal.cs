/*
 * Fills in the weapon daily-deal poster. Init looks in the configuration's daily_deals for an
 * entry for today's day of year whose weapon name resolves through WeaponLoader. With such an
 * entry, the poster shows the discount implied by the entry's price, or a fixed 50 percent when
 * that price is not positive. Without one, it picks a weapon from WeaponLoader, passing the day of
 * year as seed along with two configured win percentages, and shows 50 percent. Every path sets
 * the weapon icon, name and percentage text and a background chosen by rarity.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class UIWeaponDeal : Poster
{
    public Image weaponImage;
    public Text weaponName;
    public Text percentageText;

    public Sprite common, rare, legendary;

    private Image poster;
    private WeaponLoader weaponLoader;

    public override void Init(MainMenuManager mainMenuManager)
    {
        base.Init(mainMenuManager);
        poster = GetComponent<Image>();
        weaponLoader = mainMenuManager.GameManager.weaponLoader;

        //check if there is an offer in the amazon config
        var config = mainMenuManager.GameManager.amazonManager.configHandler.Configuration;
        var day = DateManager.DayOfYear();
        DailyDeal deal = null;
        if (config.daily_deals.Length > 0)
        {
            // The first entry for today with a non-empty name ends the search even if its weapon
            // is unknown. In that case deal stays null and the random fallback is used.
            foreach (var item in config.daily_deals)
            {
                if(item.day_of_the_year == day && !string.IsNullOrEmpty(item.weapon_name))
                {
                    string weaponID = item.weapon_name.ToUpper();
                    WeaponItem weapon = weaponLoader.GetWeaponData(weaponID);
                    if(weapon != null)
                    {
                        deal = item;
                    }
                    break;
                }
            }
        }

        if(deal != null)
        {
            string weaponID = deal.weapon_name.ToUpper();
            if(deal.price > 0)
            {
                int discountedPrice = deal.price;
                UpdateUIByPrice(weaponID, discountedPrice);
            }
            else
            {
                int percentage = 50;
                UpdateUIByPercentage(weaponID, percentage);
            }
        }
        else //use a random weapon from the catalog
        {
            int percentage = 50;
            int day1 = DateManager.DayOfYear();
            var config1 = mainMenuManager.GameManager.amazonManager.configHandler.Configuration;
            string weaponID = weaponLoader.GetRandomWeaponBasedOnProbabilityWithSeed(day1, config1.gold_weapon_win_percentage_per_card, config1.green_weapon_win_percentage_per_card);
            UpdateUIByPercentage(weaponID, percentage);
        }
    }

    private void UpdateUIByPercentage(string weaponId, int percentage)
    {
        WeaponItem weapon = weaponLoader.GetWeaponData(weaponId);
        UpdateBackground(weapon.weaponRarety);
        weaponImage.sprite = weaponLoader.GetWeaponIcon(weaponId);
        weaponName.text = weapon.weaponName;
        percentageText.text = percentage.ToString("F0") + "% OFF";
    }

    private void UpdateUIByPrice(string weaponId, int discountedPrice)
    {
        WeaponItem weapon = weaponLoader.GetWeaponData(weaponId);
        UpdateBackground(weapon.weaponRarety);
        weaponImage.sprite = weaponLoader.GetWeaponIcon(weaponId);
        weaponName.text = weapon.weaponName;
        int price = HCSystem.HCCostFromRarity(weapon.weaponRarety);
        // Share of the rarity price removed by the deal price. For example, a cost of 100 and a
        // deal price of 40 give (100 - 40) / 100 * 100 = 60, shown as 60% OFF.
        float percentageRemaining = ((float)price - (float)discountedPrice) / (float)price * 100;
        percentageText.text = Mathf.Abs(percentageRemaining).ToString("F0") + "% OFF";
    }

    private void UpdateBackground(Rarety rarety)
    {
        // Rarities other than the three listed leave the poster sprite unchanged.
        switch (rarety)
        {
            case Rarety.COMMON: poster.sprite = common; break;
            case Rarety.RARE: poster.sprite = rare; break;
            case Rarety.LEGENDARY: poster.sprite = legendary; break;
            default: break;
        }
    }
}
