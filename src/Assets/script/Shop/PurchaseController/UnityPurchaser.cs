/*
 * Adapts Unity IAP for the game. Init registers the consumable, non-consumable and subscription
 * definitions and starts UnityPurchasing with this object as the store listener. Once
 * OnInitialized stores the controller and extension provider in static fields, BuyProductID can
 * start purchases. The store answers through ProcessPurchase, which raises OnPurchaseSuccess for a
 * product found in the matching definition set, or through OnPurchaseFailed, which raises
 * OnPurchaseFail. A purchase started through BuyProductID stays pending until ConfirmProduct
 * confirms it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using UnityEngine.Purchasing;
using System.Collections.ObjectModel;

public class UnityPurchaser : IStoreListener
{
    /// <summary>
    /// These are public delegate fields, not events, so any assignment from outside replaces the
    /// existing subscribers.
    /// </summary>
    public Action<Product> OnPurchaseSuccess;
    public Action<Product> OnPurchaseFail;

    public HashSet<ProductDefinition> consumable;
    public HashSet<ProductDefinition> nonConsumable;
    public HashSet<ProductDefinition> subscriptions;
    public Product[] Products;
    private Product lastPurchasedProduct;

    /// <summary>
    /// Static, so every instance shares the controller. Once it is set, Init on another instance
    /// skips setup, and that instance's definition sets and Products stay null.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    
    public void Init(HashSet<ProductDefinition> consumable, HashSet<ProductDefinition> nonConsumable, HashSet<ProductDefinition> subscriptions)
    {
        if (m_StoreController == null)
          InitializePurchaseIDs(consumable, nonConsumable, subscriptions);
    }

    public void BuyProduct(string productID)
    {
        BuyProductID(productID);
    }
    
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            return;
        }
        
        // Only Apple players request a restore; restored transactions arrive through
        // ProcessPurchase. On other platforms this does nothing.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            IAppleExtensions apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => 
                {
                
                });
        }
        else
        {
        }
    }

    public void ConfirmProduct(string id)
    {
        // Confirms the product saved by the latest BuyProductID call, whatever id is passed, then
        // clears it so ProcessPurchase returns Complete until the next purchase starts.
        m_StoreController.ConfirmPendingPurchase(lastPurchasedProduct);
        lastPurchasedProduct = null;
    }
    
    
    private void InitializePurchaseIDs(HashSet<ProductDefinition> consumable, HashSet<ProductDefinition> nonConsumable, HashSet<ProductDefinition> subscriptions)
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            return;
        }
        
        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        this.consumable = consumable; 
        this.nonConsumable = nonConsumable; 
        this.subscriptions = subscriptions; 
        
        
        // Each set is copied into a read-only list for AddProducts; an empty set adds nothing.
        ReadOnlyCollection<ProductDefinition> tempList = new ReadOnlyCollection<ProductDefinition>(this.consumable.ToList());
        builder.AddProducts(tempList);
        
        tempList = new ReadOnlyCollection<ProductDefinition>(this.nonConsumable.ToList());
        builder.AddProducts(tempList);
        
        tempList = new ReadOnlyCollection<ProductDefinition>(this.subscriptions.ToList());
        builder.AddProducts(tempList);
        
        
        
        // Initialization is asynchronous: the result arrives in OnInitialized or
        // OnInitializeFailed, and until then IsInitialized is false and purchase requests are
        // ignored.
        UnityPurchasing.Initialize(this, builder);
    }
  
    
    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    
    
    /// <summary>
    /// If the store is not initialized, or the product is missing or unavailable, no purchase
    /// starts and neither OnPurchaseSuccess nor OnPurchaseFail is raised.
    /// </summary>
    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // Stored even when the product is unavailable, and ProcessPurchase returns Pending for
            // any non-null value here.
            lastPurchasedProduct = m_StoreController.products.WithID(productId);
            
            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (lastPurchasedProduct != null && lastPurchasedProduct.availableToPurchase)
            {
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(lastPurchasedProduct);
            }
            // Otherwise ...
            else
            {
            }
        }
        // Otherwise ...
        else
        {
        }
    }

    private void CheckRecievedProduct(HashSet<ProductDefinition> products, Product recievedProduct)
    {
        foreach(ProductDefinition p in products)
        {
            // Compares the purchased product's id with each definition's store-specific id using
            // an exact, case-sensitive match. The first match raises OnPurchaseSuccess once; a
            // product found in no set raises nothing.
            if( string.Equals(recievedProduct.definition.id, p.storeSpecificId, StringComparison.Ordinal))
            {
                if(OnPurchaseSuccess != null)
                {
                    OnPurchaseSuccess(recievedProduct);
                }
                break;
            }
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        // Products is filled only here, so it stays null until the store has initialized.
        Products = m_StoreController.products.all;

        foreach(Product p in Products)
        {
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }
    
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if(args.purchasedProduct.definition.type == ProductType.Consumable) 
        {
            CheckRecievedProduct(consumable, args.purchasedProduct);
        }
        else if(args.purchasedProduct.definition.type == ProductType.NonConsumable) 
        {
            CheckRecievedProduct(nonConsumable, args.purchasedProduct);
        }
        else if(args.purchasedProduct.definition.type == ProductType.Subscription) 
        {
            CheckRecievedProduct(subscriptions, args.purchasedProduct);
        }
        else
        {
        } 
   
        // A purchase started by BuyProductID in this session returns Pending, so the store keeps
        // it open until ConfirmProduct. Anything else, such as a purchase the store replays with
        // no buy in progress, returns Complete and is finished at once.
        if(lastPurchasedProduct == null)
        {
            return PurchaseProcessingResult.Complete;
        }
        else
        {
            return PurchaseProcessingResult.Pending;             
        }
    }
    
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        if(OnPurchaseFail != null)
        {
            OnPurchaseFail(product);
        }
    }
}
