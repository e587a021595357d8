using UnityEngine;

/// <summary>
/// Serializable shop pack entry. HCDataSource overwrites its currency amounts from configuration
/// and its Price and skuID from store products.
/// </summary>
[System.Serializable]
public class HCShopItemConfigData
{
	public HCShopItemType ID;
	public string ItemName;
    public string skuID;
	public int HCAmmount;
	public int SCAmmount;
	public int EnergyAmmount;
	public bool MostPopular;
	public bool BestValue;
	public string BonusPercent;
	public string Price;
	public string AppsFlyerEventID;
    public Sprite gemsImage;
}
