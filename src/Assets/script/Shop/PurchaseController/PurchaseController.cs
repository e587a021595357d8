/*
 * Runs in-app currency purchases. Init builds a UnityPurchaser with six consumable packs and
 * immediately signals that boot is complete. Buy starts a store purchase and shows a loader popup.
 * On a store success, the receipt is repacked and sent to amazonManager for validation; on a store
 * failure, the handler is told and the popup closes. When validation returns,
 * ValidatedRecieptRecieved either credits the product and confirms the pending purchase or reports
 * a failure. TypeIDMap converts between shop item types and store SKUs in both directions.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;


public class PurchaseController : IBoot
{
    private const string InAppHCPack1 = "obrotra.iap2.pack1";
    private const string InAppHCPack2 = "obrotra.iap2.pack2";
    private const string InAppHCPack3 = "obrotra.iap2.pack3";
    private const string InAppHCPack4 = "obrotra.iap2.pack4";
    private const string InAppHCPack5 = "obrotra.iap2.pack5";
    private const string InAppHCPack6 = "obrotra.iap2.pack6";
    private const string InAppHCMonthlyPack = "obrotra.iap2.monthlypack";

    
    private UnityPurchaser unityPurchaser;
    private PurchaseHandler handler;
    private string transactionID;
    private GameManager gameManager;
    /// <summary>
    /// Static and replaced on every store success. It holds only the transaction ID and currency
    /// code of the latest purchase; the other fields are empty or zero.
    /// </summary>
    public static TransactionAnalyticsData currentTAD;

    /// <summary>
    /// The reverse lookup in GetTypeForIAPSKUId depends on each SKU appearing only once in this
    /// map.
    /// </summary>
    private Dictionary<HCShopItemType, string> TypeIDMap = new Dictionary<HCShopItemType, string>() 
    {
        { HCShopItemType.HC_PACK_1, InAppHCPack1},
        { HCShopItemType.HC_PACK_2, InAppHCPack2},
        { HCShopItemType.HC_PACK_3, InAppHCPack3},
        { HCShopItemType.HC_PACK_4, InAppHCPack4},
        { HCShopItemType.HC_PACK_5, InAppHCPack5},
        { HCShopItemType.HC_PACK_6, InAppHCPack6},
        { HCShopItemType.MONTHLY, InAppHCMonthlyPack},
    };

    /// <summary>
    /// Null until Init has run. After that it forwards to the purchaser, whose Products stays null
    /// until the store finishes initializing.
    /// </summary>
    public Product[] Products
    {
        get 
        {
            if(unityPurchaser != null)
            {
                return unityPurchaser.Products;
            }
            else
            {
                return null;
            }
        }
    }

    public System.Action OnBootComplete
    {
        get;
        set;
    }
            
    public void Init(GameManager gameManager)
    {
        this.gameManager = gameManager;

        unityPurchaser = new UnityPurchaser();
        handler = new PurchaseHandler(this); 
        // Each definition uses the same string as its id and its store-specific id, which lets
        // UnityPurchaser.CheckRecievedProduct match a purchased product's id against
        // storeSpecificId.
        HashSet<ProductDefinition> consumablesAndroid = new HashSet<ProductDefinition>
        {
            new ProductDefinition(InAppHCPack1, InAppHCPack1, ProductType.Consumable),
            new ProductDefinition(InAppHCPack2, InAppHCPack2, ProductType.Consumable),
            new ProductDefinition(InAppHCPack3, InAppHCPack3, ProductType.Consumable),
            new ProductDefinition(InAppHCPack4, InAppHCPack4, ProductType.Consumable),
            new ProductDefinition(InAppHCPack5, InAppHCPack5, ProductType.Consumable),
            new ProductDefinition(InAppHCPack6, InAppHCPack6, ProductType.Consumable)
        };
        HashSet<ProductDefinition> nonConsumable = new HashSet<ProductDefinition>();
        HashSet<ProductDefinition> subscriptions = new HashSet<ProductDefinition>();

        unityPurchaser.Init(consumablesAndroid, nonConsumable, subscriptions);
        unityPurchaser.OnPurchaseSuccess += UnityPurchaser_OnPurchaseSuccess;
        unityPurchaser.OnPurchaseFail += UnityPurchaser_OnPurchaseFail;

        // Raised synchronously at the end of Init, before the asynchronous store initialization
        // has reported, so boot completion does not mean Products is filled.
        BootComplete();
    }

    public void BootComplete()
    {
        if(OnBootComplete != null)
        {
            OnBootComplete();
        }
    }

    public void HandleLateInitilising()
    {
    }

    public float InitTimoutTime
    {
        get { return 30f; }
    }

    public void Buy(string id)
    {
        unityPurchaser.BuyProduct(id);
        // The loader popup opened here is closed by UnityPurchaser_OnPurchaseFail when the store
        // reports a failure.
        gameManager.views.popUpManager.LoadPopUp("Soft loader Popup", string.Empty, string.Empty, null, null);
    }
    
    public void RestorePurchases()
    {
        unityPurchaser.RestorePurchases();
    }

    /// <summary>
    /// Parses the validation server's JSON into AndroidServerReciept. Only a true response credits
    /// react.receipt.productId and then confirms the store purchase; otherwise the purchase stays
    /// pending in the store because ProcessPurchase returned Pending.
    /// </summary>
    public void ValidatedRecieptRecieved(string validation)
    {
        AndroidServerReciept react = JsonUtility.FromJson<AndroidServerReciept>(validation);
        if(react.response)
        {         
            handler.PurchaseSucceded(react.receipt.productId);
            unityPurchaser.ConfirmProduct(react.receipt.productId);
        }
        else
        {
            handler.PurchaseFailed();
        }
    }

    public string GetSkuFromType(HCShopItemType type)
    {
        if(TypeIDMap.ContainsKey(type))
        {
            return TypeIDMap[type];
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Unknown SKUs, including empty ones, fall back to HC_PACK_1. For example, InAppHCPack4's
    /// value returns HC_PACK_4, while an unmapped id returns HC_PACK_1.
    /// </summary>
    public HCShopItemType GetTypeForIAPSKUId(string sku)
    {
        if(TypeIDMap.ContainsValue(sku))
        {
            foreach (HCShopItemType key in TypeIDMap.Keys) 
            {
                if (TypeIDMap[key] == sku) 
                {
                    return key;
                }
            }
        }
        return HCShopItemType.HC_PACK_1;   
    }

    /// <summary>
    /// Matches on the transactionID saved by the latest store success and returns that entry's
    /// product_id, or null when nothing matches.
    /// </summary>
    private string FindProductID(InApp[] purchasesList)
    {     
        foreach(InApp i in purchasesList)
        {
            if(i.transaction_id == transactionID)
            {
                return i.product_id;
            }
        }
        return null;
    }

    /// <summary>
    /// JsonUtility maps JSON keys to fields by name, so the receipt's Store, TransactionID and
    /// Payload keys must match UnityReceipt's fields. The three values are then repacked as an
    /// AmazonReceipt and serialized back to JSON.
    /// </summary>
    private string ReformatReceipt(string receiptJson)
    {
        UnityReceipt receipt = JsonUtility.FromJson<UnityReceipt>(receiptJson);
        AmazonReceipt amazonUnityReceipt = new AmazonReceipt(receipt.Store, receipt.TransactionID, receipt.Payload);
        string newReceipt = JsonUtility.ToJson(amazonUnityReceipt);
        return newReceipt;
    }

    private void UnityPurchaser_OnPurchaseSuccess(UnityEngine.Purchasing.Product product)
    {
        // Crediting waits for receipt validation; this handler only sends the receipt on and
        // records the transaction for analytics.
        string newReceipt = ReformatReceipt(product.receipt);   
        gameManager.amazonManager.ValidateReceipt(newReceipt);
        transactionID = product.transactionID;

        currentTAD = new TransactionAnalyticsData(transactionID, product.metadata.isoCurrencyCode);
    }

    void UnityPurchaser_OnPurchaseFail(UnityEngine.Purchasing.Product product)
    {
        handler.PurchaseFailed();
        gameManager.views.popUpManager.ClosePopUp();
    }
}

public struct TransactionAnalyticsData
{
    public string transactionID;
    public string affiliation;
    public double revenue;
    public string itemName;
    public string sku;
    public string currencyCode;

    public TransactionAnalyticsData(string _transactionID, string _sku, string _itemName, string _affiliation, string _currencyCode, double _revenue)
    {
        transactionID = _transactionID;
        sku = _sku;
        itemName = _itemName;
        affiliation = _affiliation;
        currencyCode = _currencyCode;
        revenue = _revenue;
    }

    /// <summary>
    /// A struct constructor must assign every field, so this overload sets sku, itemName and
    /// affiliation to empty strings and revenue to 0.
    /// </summary>
    public TransactionAnalyticsData(string _transactionID, string _currencyCode)
    {
        transactionID = _transactionID;
        sku = string.Empty;
        itemName = string.Empty;
        affiliation = string.Empty;
        currencyCode = _currencyCode;
        revenue = 0;
    }
}
