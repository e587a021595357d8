/*
 * Keeps the gem and soft currency balances in GameManager's game data, and routes gem purchases,
 * gem spending and the wallet, store and monthly popup UI through one persistent singleton. Its
 * static methods fetch sibling components (HCSystemRenderer, HCDataSource, HCMonthlyReward,
 * WeaponPointsAwardAnimation), so these must sit on the same object. A purchase runs PurchaseItem
 * then ConsumeItem. A spend runs TrySpendHC, then SuccessHCWarning or, after the not-enough-gems
 * popup, FailHCWarning; both paths share the two static callback fields.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public struct HCParseData
{
	public int HCAmout;
	public int SCAmount;
	public int EnergyAmout;

	public HCParseData(int hcAmount, int scAmount, int energyAmount )
	{
		HCAmout = hcAmount;
		SCAmount = scAmount;
		EnergyAmout = energyAmount;
	}
}

public class HCSystem : PrefabMonoSingleton<HCSystem>
{
	/// <summary>
	/// Every assignment also saves the game data at once, so even a += triggers a full save.
	/// </summary>
	public static int AvailableHC
	{
		get { return PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameData.currentHardCurrency; }
		set
		{
			PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameData.currentHardCurrency = value;
			PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameDataSave ();
		}
	}	

	public static int AvailableSC
	{
		get { return PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameData.currentIllumi; }
		set
		{
			PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameData.currentIllumi = value;
			PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameDataSave ();
		}
	}

	public static System.Action TrySpendHCOnSucess;
	public static System.Action TrySpendHCOnFail;
	
	CurrencyWallet currenyWallet;

	/// <summary>
	/// Returns points unchanged so callers can pass the amount along. A negative value lowers the
	/// balance.
	/// </summary>
	public static int CreditHC(int points) 
	{
		HCSystem.AvailableHC += points;
		return points;
	}

	public static void Init ()
	{
		DontDestroyOnLoad(PrefabMonoSingleton<HCSystem>.Instance.gameObject);	
	}	

	public static void AnimateCreditFrom (int points, Vector3 pos, float delay = 0)
	{		
		PrefabMonoSingleton<HCSystem>.Instance.GetComponent<WeaponPointsAwardAnimation>().AnimateCreditFrom (points, pos, delay);
	}

	/// <summary>
	/// Applies a bought item in order: gems, a OneSignal tag named from the ID with hc_ removed (an
	/// ID HC_X gives x), purchase analytics, soft currency with a collection event, then energy.
	/// </summary>
	public static void ConsumeItem(HCShopItemConfigData item)
	{
		CreditHC(item.HCAmmount);
		OneSignalHandler.RegisterTag (OneSignalHandler.handledTags.GEM_PURCHASERS, item.ID.ToString ().ToLower ().Replace ("hc_", string.Empty));
		HCSystem.DoAnalytics (item);

		PrefabMonoSingleton<GameManager>.Instance.gameLoader.IllumiTopUp (item.SCAmmount);
		Eve.TriggerEvent (new E_PlayerCollectedIllumi (item.SCAmmount));

		EnergySystemManager.Instance.Credit (item.EnergyAmmount);

		AppsFlyerLayer.CustomEvent(item.AppsFlyerEventID, null);
	}	

	public static void PurchaseItem(HCShopItemConfigData item)
	{
		// MONTHLY goes to HCMonthlyReward instead of being consumed here. Either way, the purchase
		// is then reported, the gem count tag is refreshed and the store closes.
		if (item.ID == HCShopItemType.MONTHLY)
			PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCMonthlyReward>().Purchase(item);
		else
		{
			ConsumeItem(item);
		}
		EventBuilder.BuildGemPurchase (new Dictionary<string, object> () { {"hard", item.HCAmmount.ToString ()}, {"soft", item.SCAmmount.ToString ()} });
		OneSignalHandler.RegisterTag (OneSignalHandler.handledTags.HC_COUNT, PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameData.currentHardCurrency.ToString ());

		CloseStore();	
	}

	public static void AniamteAwardTo(int points, Vector3 pos)
	{		
		PrefabMonoSingleton<HCSystem>.Instance.GetComponent<WeaponPointsAwardAnimation>().AnimateAwardTo(points, pos);
	}

	/// <summary>
	/// Both callbacks are stored before the check because a shortfall returns early and leaves them
	/// for the warning popup's outcome. A second call before that replaces them. With enough gems
	/// (50 held, 30 asked) the 30 are taken and saved first, then OnSucess runs. OnSucess must not
	/// be null, since SuccessHCWarning calls it without a check.
	/// </summary>
	public static void TrySpendHC (int points, string id, System.Action OnSucess, System.Action OnFail = null)
	{	
		TrySpendHCOnSucess = OnSucess;
		TrySpendHCOnFail = OnFail;

		if (AvailableHC < points) 
		{
			ShowHCWarning ();	
			return;
		}
			
		AvailableHC -= points;			
		SuccessHCWarning ();

		// The spend is reported to the user handler only when an id is given and that handler
		// exists.
		if (!(string.IsNullOrEmpty(id)) && PrefabMonoSingleton<GameManager>.Instance.amazonManager.userHandler != null)
		{
			PrefabMonoSingleton<GameManager>.Instance.amazonManager.userHandler.UpdateHCPurchase (id, points);
		}
	}

	public static void ShowHCWarning()
	{
		PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().ShowHCWarning();		
	}	

	public static void FailHCWarning()
	{
		if (TrySpendHCOnFail != null)
			TrySpendHCOnFail();
		TrySpendHCOnSucess = null;
		TrySpendHCOnFail = null;
		PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().CloseHCWarning();
	}

	public static void SuccessHCWarning()
	{		
		TrySpendHCOnSucess();
		TrySpendHCOnSucess = null;
		TrySpendHCOnFail = null;
		PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().CloseHCWarning();
	}

	internal static void InProgressHCWarning ()
	{		
		PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().CloseHCWarning();
	}

	/// <summary>
	/// True for any balance above zero; it does not tell whether a given price is affordable.
	/// </summary>
	public static bool HasHC 
	{
		get { return AvailableHC > 0; }
	}

	public static void Show()
	{
		PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().ShowWallet();
	}

	public static void Hide()
	{
		PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().HideWallet();
	}

	internal static void ShowStore ()
	{
		PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().ShowStore();
	}

	internal static void CloseStore()
	{
		PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().CloseStore();
	}

	internal static void ShowMonthlyPopup()
	{
		PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().ShowMonthlyPopup();
	}

	internal static void CloseMonthlyPopup()
	{
		PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().CloseMonthlyPopup();
		PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCMonthlyReward>().ConsumeMonthlyReward();
	}

	/// <summary>
	/// Linear search that returns the first matching item, or null when no item has that ID.
	/// </summary>
	public static HCShopItemConfigData GetShopItemConfigById(HCShopItemType ID)
	{
		HCShopItemConfigData[] items = GetAllShopItemConfigs();
		foreach (HCShopItemConfigData item in items)
		{
			if (item.ID == ID)
				return item;
		}
		return null;
	}

	public static HCShopItemConfigData[] GetAllShopItemConfigs()
	{
		return PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCDataSource>().Items;
	}

	/// <summary>
	/// Gem price of a weapon, read from three configuration tiers. Any other rarity costs 0.
	/// </summary>
	public static int HCCostFromRarity (Rarety rarity)
	{ 
		switch (rarity) 
		{
			case Rarety.COMMON:
				return PrefabMonoSingleton<GameManager>.Instance.amazonManager.configHandler.Configuration.weapons_hc_tier_0;
			
			case Rarety.RARE:
				return PrefabMonoSingleton<GameManager>.Instance.amazonManager.configHandler.Configuration.weapons_hc_tier_1;
			
			case Rarety.LEGENDARY:
				return PrefabMonoSingleton<GameManager>.Instance.amazonManager.configHandler.Configuration.weapons_hc_tier_2;

			default:
				return 0;
		}
	}

	internal static void SetPrices (Product[] products)
	{
		PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCDataSource>().SetProducts(products);
	}

	public static void DoAnalytics (HCShopItemConfigData item)
	{
		string transactionId = PurchaseController.currentTAD.transactionID;
		string type = "IAP";
		string itemName = item.ItemName;
		string itemId = item.skuID;
		string currencyCode = PurchaseController.currentTAD.currencyCode;
		double price = 0;
		// Price is display text. If the whole string does not parse, the first short number in it
		// is used: "$14.99" fails to parse, the match gives 14.99, and with no match the price
		// stays 0.
		if (!Double.TryParse (item.Price, out price))
		{
			Match match = Regex.Match (item.Price, "([0-9].[0-9][0-9])|([0-9][0-9].[0-9][0-9])|([0-9],[0-9][0-9])|([0-9][0-9],[0-9][0-9])");
			if (match.Success)
			{				
				Double.TryParse (match.Value, out price);
			}
		}
		AppsFlyerLayer.CustomEvent(item.AppsFlyerEventID, null);
		AnalyticsManager.logTransaction (transactionId, type, price, itemName, itemId, currencyCode);
	}
}
