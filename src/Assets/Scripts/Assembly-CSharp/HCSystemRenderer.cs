/*
 * Drives the hard currency UI under this object. The wallet slides in and out, while the store and
 * the monthly popup are made from Resources prefabs on demand and destroyed on close, after which
 * unused assets are unloaded.
 */
using UnityEngine;

public class HCSystemRenderer : MonoBehaviour 
{
	CurrencyWallet currencyWallet;
	HCStore Store;
	HCRefill Refill;
	HCMonthlyPopup MonthlyPopup;

	void Start()
	{
		// Makes the HCSystem object persist across scenes, then reuses an active child wallet or
		// creates one from its prefab.
		HCSystem.Init();

		currencyWallet = GetComponentInChildren<CurrencyWallet> ();		
		if (currencyWallet == null)
		{
			currencyWallet = Instantiate(Resources.Load<GameObject>("Prefabs/HardCurrency/CurrencyWallet")).GetComponent<CurrencyWallet>();
			currencyWallet.gameObject.transform.SetParent(transform, false);
		}
	}

	internal void ShowWallet ()
	{
		// Start is called directly so the wallet exists even if this runs before Unity's own
		// Start. Showing takes 1 second and hiding 0.1, and only local y moves.
		Start();
		LeanTween.moveLocalY(currencyWallet.gameObject, currencyWallet.ShowPos.y, 1.0f).setEase(LeanTweenType.easeOutQuad);
	}

	internal void HideWallet()
	{
		LeanTween.moveLocalY( currencyWallet.gameObject, currencyWallet.HidePos.y, 0.1f).setEase(LeanTweenType.easeInQuad);
	}

	internal void ShowStore()
	{
		Store = GetComponentInChildren<HCStore>();
		if (Store == null)
		{
			Store = Instantiate(Resources.Load<GameObject>("Prefabs/HardCurrency/HardCurrencyStore")).GetComponent<HCStore>();
			Store.gameObject.transform.SetParent(transform, false);
		}
	}

	/// <summary>
	/// Only the store reference kept by ShowStore is destroyed; unused assets are unloaded either
	/// way.
	/// </summary>
	internal void CloseStore ()
	{
		if (Store != null)
		{
			Destroy(Store.gameObject);
			Store = null;
		}

		Resources.UnloadUnusedAssets();
	}

	internal void ShowMonthlyPopup ()
	{
		MonthlyPopup = GetComponentInChildren<HCMonthlyPopup>();
		if (MonthlyPopup == null)
		{			
			MonthlyPopup = Instantiate(Resources.Load<GameObject>("Prefabs/HardCurrency/MonthlyHC")).GetComponent<HCMonthlyPopup>();
			MonthlyPopup.gameObject.transform.SetParent(transform, false);
		}
	}

	internal void CloseMonthlyPopup ()
	{
		if (MonthlyPopup != null)
		{
			Destroy (MonthlyPopup.gameObject);
			MonthlyPopup = null;
		}

		Resources.UnloadUnusedAssets();
	}

	internal void ShowHCWarning ()
	{
		MonoSingleton<PopUpManager>.Instance.LoadPopUp(PopUpNames.NOT_ENOUGH_GEMS);
	}

	internal void CloseHCWarning ()
	{
		MonoSingleton<PopUpManager>.Instance.ClosePopUp();
	}
}
