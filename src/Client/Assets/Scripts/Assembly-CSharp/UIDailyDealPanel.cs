/*
 * Shows one discounted weapon per day and sells it for hard currency. Open first looks for a
 * configured deal for today's day of the year whose weapon name resolves in the weapon loader. If
 * none is found, it asks the loader for a weapon, passing the day and the configured gold and
 * green percentages. One of the two UpdateUI methods then fills the card, prices and ownership
 * state, and leaves discountPrice set for BuyWeapon to spend. WeaponPurchased runs as the spend
 * callback: it saves the weapon, reports it and moves to the Weapon Obtained panel.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;

public class UIDailyDealPanel : MainMenuPanel
{
	public Text discount;
	public Text previousPrice;
	public Text ownedText;
	public Text buttonPrice;
	public Image gemsImage;
	public Button purchaseButton;
	public UIWeaponMediumCard mediumCard;

	/// <summary>
	/// Price that BuyWeapon spends and analytics report; it is set by Open or UpdateUIByPercentage
	/// before any purchase.
	/// </summary>
	private int discountPrice;
	private string weaponName;
	private WeaponItem _item;
	private WeaponLoader weaponLoader;

	public override void Open(params object[] param)
	{
		base.Open(param);
		weaponLoader = mainMenuManager.GameManager.weaponLoader;
		AmazonConfig amazonConfig = mainMenuManager.GameManager.amazonManager.configHandler.Configuration;
		int dayOfTheYear = DateManager.DayOfYear();

		DailyDeal todayDailyDeal = null;
		if (amazonConfig.daily_deals.Length > 0)
		{
			foreach (var deal in amazonConfig.daily_deals)
			{
				if (deal.day_of_the_year == dayOfTheYear && !string.IsNullOrEmpty(deal.weapon_name))
				{
					var wepName = deal.weapon_name.ToUpper();
					var wepData = weaponLoader.GetWeaponData(wepName);
					if (wepData != null)
					{
						todayDailyDeal = deal;
					}
					// Stops at the first entry for today that has a weapon name, even when that
					// name has no weapon data; todayDailyDeal then stays null and the loader's
					// weapon is used instead.
					break;

				}

			}
		}


		if (todayDailyDeal != null)
		{
			this.weaponName = todayDailyDeal.weapon_name.ToUpper();
			// A positive configured price is used as is. Zero or less falls back to half the
			// rarity cost, and UpdateUIByPrice then re-derives the label from it: cost 200 gives
			// discountPrice 100, and (200 - 100) / 200 * 100 = 50% OFF.
			if (todayDailyDeal.price > 0)
			{
				discountPrice = todayDailyDeal.price;
			}
			else
			{
				int percentage = 50;
				UpdateUIByPercentage(weaponName, percentage);
			}

			UpdateUIByPrice(weaponName, discountPrice);

		}
		else
		{
			const int percentage = 50;

			this.weaponName = weaponLoader.GetRandomWeaponBasedOnProbabilityWithSeed(
				dayOfTheYear,
				amazonConfig.gold_weapon_win_percentage_per_card,
				amazonConfig.green_weapon_win_percentage_per_card
				);
			UpdateUIByPercentage(weaponName, percentage);

		}

		TabBarAnimation.Instance.Hide();

	}

	public void BackButton()
	{
		TabBarAnimation.Instance.Show();
		mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.NONE, TransitionID.NONE);
	}

	public void BuyWeapon()
	{
		HCSystem.TrySpendHC(discountPrice, weaponName, WeaponPurchased);
	}

	private void UpdateUIByPercentage(string weaponId, int percentage)
	{
		mediumCard.InitCard(weaponId);
		_item = weaponLoader.GetWeaponData(weaponId);
		int price = HCSystem.HCCostFromRarity(_item.weaponRarety);
		// Integer math truncates, so cost 75 at 50% gives 3750 / 100 = 37.
		discountPrice = price * percentage / 100;
		discount.text = percentage.ToString("F0") + "% OFF";
		previousPrice.text = price.ToString("F0");
		buttonPrice.text = discountPrice.ToString("F0");

		OwnWeapon(_item.unlocked);
	}

	private void UpdateUIByPrice(string weaponId, int discountedPrice)
	{

		mediumCard.InitCard(weaponId);
		var data = weaponLoader.GetWeaponData(weaponId);
		_item = data;
		int price = HCSystem.HCCostFromRarity(data.weaponRarety);
		// Abs keeps the label positive when the price is above the rarity cost: 240 against 200
		// gives -20, shown as 20% OFF.
		float percentage = ((float)price - (float)discountPrice) / price * 100;
		discount.text = Mathf.Abs(percentage).ToString("F0") + "% OFF";
		previousPrice.text = price.ToString("F0");
		buttonPrice.text = discountedPrice.ToString("F0");
		OwnWeapon(data.unlocked);
	}



	/// <summary>
	/// An owned weapon shows the owned label, hides the price and gem icon, and disables the
	/// purchase button.
	/// </summary>
	void OwnWeapon(bool unlocked)
	{
		ownedText.enabled = unlocked;
		buttonPrice.enabled = !unlocked;
		gemsImage.enabled = !unlocked;
		purchaseButton.interactable = !unlocked;
	}

	void WeaponPurchased()
	{
		// The weapon is saved only if it isn't already purchased; the tag, analytics event, server
		// update and navigation run either way.
		if (!weaponLoader.PurchasedWeapon.Contains(weaponName))
		{
			List<string> weapons = new List<string>();
			weapons.Add(weaponName);
			weaponLoader.SavePurchasedWeapons(weapons);
		}
		OneSignalHandler.RegisterTag(OneSignalHandler.handledTags.DEAL_PURCHASERS, _item.weaponRarety.ToString().ToLower());

		EventBuilder.Build(AdCategories.IS.DAILY_DEAL_MM, AdActions.IS.DAILY_DEAL_SPEND, AdLabels.IS.HARD_SINK, AdValues.IS.CURRENCY, new Dictionary<string, object>() {
			{"weapon-name", weaponName},
			{"currency", discountPrice.ToString()}
		});

		//Update Server
		if (mainMenuManager.GameManager.amazonManager.userHandler != null)
		{
			mainMenuManager.GameManager.amazonManager.userHandler.UpdateDailyDeal(weaponName);

		}

		mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.NONE, TransitionID.NONE);
		mainMenuManager.GameManager.views.panelManager.LoadPanel("Weapon Obtained Panel", weaponName);

		TabBarAnimation.Instance.Show();

	}

}
