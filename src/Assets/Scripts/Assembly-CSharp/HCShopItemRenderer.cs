/*
 * Fills one gem store entry from an HCShopItemConfigData and starts its purchase. On a click it
 * logs analytics and checks the connection, then either asks GameManager's purchase controller to
 * buy the item's SKU or shows the internet error popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class HCShopItemRenderer : MonoBehaviour
{
	public HCShopItemType ID;
	public TMPro.TextMeshProUGUI ItemName;
	public Text HCAmmount;
	public Text SCAmmount;
	public Text EnergyAmmount;
	public GameObject MostPopular;
	public GameObject BestValue;
	public Text BonusPercent;
	public GameObject BonusPercentHolder;
	public Image DisplayImage;
	public Text Price;

	private HCShopItemConfigData data;

	public void Init(HCShopItemConfigData item)
	{
		data = item;
		Render();
	}

	/// <summary>
	/// Init must have run first, since both the analytics call and the SKU lookup read data.
	/// </summary>
	public void OnPurchaseClick ()
	{
		AnalyticsHelper.GemPurchaseClick (data);
		InternetCheck.CheckForInternet (HasInternet, NoInternet);
	}

	void HasInternet ()
	{
		PrefabMonoSingleton<GameManager>.Instance.purchaseController.Buy (PrefabMonoSingleton<GameManager>.Instance.purchaseController.GetSkuFromType (data.ID));
	}

	void NoInternet ()
	{
		MonoSingleton<PopUpManager>.Instance.LoadPopUp (PopUpNames.INTERNET_ERROR);
	}

	void Render()
	{
		ID = data.ID;
		ItemName.text = data.ItemName;
		HCAmmount.text = data.HCAmmount.ToString();
		SCAmmount.text = data.SCAmmount.ToString();
		EnergyAmmount.text = data.EnergyAmmount.ToString();
		MostPopular.SetActive(data.MostPopular);
		BestValue.SetActive(data.BestValue);
		Price.text = data.Price;
		BonusPercent.text = data.BonusPercent.ToString() + " % EXTRA";

		// BonusPercent is a string. When it is empty or "0" the bonus badge is hidden, though its
		// text was already set above, and nothing here turns the badge back on.
		if (string.IsNullOrEmpty (data.BonusPercent) || data.BonusPercent == "0")
		{
			BonusPercentHolder.SetActive (false);
		}

		DisplayImage.sprite = data.gemsImage;
	}
}
