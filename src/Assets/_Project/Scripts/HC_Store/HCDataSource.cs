/*
 * Supplies the hard-currency store's pack list. Each pack's currency amounts come from remote
 * configuration, and its price and SKU come from the purchase controller's store products. Reading
 * Items calls Init, which copies the configuration once and then matches products on every read.
 * SetProducts pairs packs and products by index, so the order of ShopItems must match the product
 * order for prices to appear.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class HCDataSource : MonoBehaviour
{
    public HCShopItemConfigData[] ShopItems;
    
    /// <summary>
    /// Every read re-runs SetProducts, so prices follow the latest product list.
    /// </summary>
    public HCShopItemConfigData[] Items
    {
        get
        {
            Init();
            return ShopItems;
        }
    }

    /// <summary>
    /// The flag is static, so the configuration copy happens once per run, for whichever instance
    /// calls Init first. ShopItems of any later instance keep their serialized amounts.
    /// </summary>
    static bool hasInitialized = false;

    public void Init()
    {
        if (!hasInitialized)
        {
            UpdateData();
            hasInitialized = true;
        }
        
		SetProducts(GameManager.Instance.purchaseController.Products);
    }
    
	public void SetProducts(Product[] products)
    {
        // A null or empty product list leaves every pack's Price and skuID unchanged.
        if (products != null && products.Length > 0)
        {
            // The loop stops at the shorter array. For example, 6 packs and 4 products checks
            // indices 0 to 3 only.
            for (int i = 0; i < ShopItems.Length && i < products.Length; i++)
            {
                string id = GameManager.Instance.purchaseController.GetSkuFromType(ShopItems[i].ID);
                // A pack takes a product's price only when the product at the same index has that
                // pack's SKU. If the products are ordered differently, the mismatched packs keep
                // their old Price and skuID.
                if (id == products[i].definition.id)
                {
                    ShopItems[i].Price = products[i].metadata.localizedPriceString;
                    ShopItems[i].skuID = products[i].definition.id;
                }
            }
        }
    }

    void UpdateData()
    {
        foreach (HCShopItemConfigData Item in ShopItems)
        {
            // Packs whose ID matches no case keep their serialized amounts. BonusPercent is stored
            // as the configured number converted to a string.
            switch (Item.ID)
            {
                case HCShopItemType.HC_PACK_1:
                    // Each case reads the four settings numbered after its pack: gems into
                    // HCAmmount, illumi into SCAmmount, energy into EnergyAmmount and pct into
                    // BonusPercent.
                    Item.HCAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_1_gems;
                    Item.SCAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_1_illumi;
                    Item.EnergyAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_1_energy;
                    Item.BonusPercent = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_1_pct.ToString();
                    break;
                case HCShopItemType.HC_PACK_2:
                    Item.HCAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_2_gems;
                    Item.SCAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_2_illumi;
                    Item.EnergyAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_2_energy;
                    Item.BonusPercent = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_2_pct.ToString();
                    break;
                case HCShopItemType.HC_PACK_3:
                    Item.HCAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_3_gems;
                    Item.SCAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_3_illumi;
                    Item.EnergyAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_3_energy;
                    Item.BonusPercent = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_3_pct.ToString();
                    break;
                case HCShopItemType.HC_PACK_4:
                    Item.HCAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_4_gems;
                    Item.SCAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_4_illumi;
                    Item.EnergyAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_4_energy;
                    Item.BonusPercent = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_4_pct.ToString();
                    break;
                case HCShopItemType.HC_PACK_5:
                    Item.HCAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_5_gems;
                    Item.SCAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_5_illumi;
                    Item.EnergyAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_5_energy;
                    Item.BonusPercent = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_5_pct.ToString();
                    break;
                case HCShopItemType.HC_PACK_6:
                    Item.HCAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_6_gems;
                    Item.SCAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_6_illumi;
                    Item.EnergyAmmount = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_6_energy;
                    Item.BonusPercent = GameManager.Instance.amazonManager.configHandler.Configuration.iap_pack_6_pct.ToString();
                    break;
            }
        }
    }
}
