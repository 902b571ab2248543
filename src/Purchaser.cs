/*
 * Awake publishes this object as Instance, and Start asks Unity IAP to initialize only while no
 * store controller is held yet. The store answers asynchronously through OnInitialized or
 * OnInitializeFailed. The controller and extensions it hands back go into static fields, so every
 * Purchaser shares one store. Each Buy method goes through BuyProductID, which starts a purchase
 * only when the store is ready and the product is available. The store then reports back through
 * ProcessPurchase or OnPurchaseFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Gem store over Unity IAP. Start registers the five gem packs as consumables; a completed
/// purchase pays the pack's gems as gold. While the store is not initialized nothing can be bought.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener {

    /// <summary>
    /// Set in Awake, so the most recently awakened Purchaser is the one reached through it.
    /// </summary>
    public static Purchaser Instance;

    /// <summary>
    /// IsInitialized needs both of these static fields set, and only OnInitialized sets them.
    /// </summary>
    public static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// These ids are used both to register the products and to match them in ProcessPurchase. The
    /// gem amounts there are separate literals, so a new pack needs an id here, an AddProduct call
    /// and a branch.
    /// </summary>
    public static string product_100_gems = "gems_100";
    public static string product_250_gems = "gems_250";
    public static string product_500_gems = "gems_500";
    public static string product_1000_gems = "gems_1000";
    public static string product_5000_gems = "gems_5000";

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(product_100_gems, ProductType.Consumable);
        builder.AddProduct(product_250_gems, ProductType.Consumable);
        builder.AddProduct(product_500_gems, ProductType.Consumable);
        builder.AddProduct(product_1000_gems, ProductType.Consumable);
        builder.AddProduct(product_5000_gems, ProductType.Consumable);
        // Returns before the store is ready. Until OnInitialized runs, purchases log a failure and
        // do nothing.
        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyConsumable_Gem_100() { BuyProductID(product_100_gems); }
    public void BuyConsumable_Gem_250() { BuyProductID(product_250_gems); }
    public void BuyConsumable_Gem_500() { BuyProductID(product_500_gems); }
    public void BuyConsumable_Gem_1000() { BuyProductID(product_1000_gems); }
    public void BuyConsumable_Gem_5000() { BuyProductID(product_5000_gems); }

    void BuyProductID(string productId)
    {
        if (!IsInitialized())
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            return;
        }
        Product product = m_StoreController.products.WithID(productId);
        // WithID gives null for an id that was never registered, so both checks are needed.
        if (product != null && product.availableToPurchase)
        {
            Debug.Log("Purchasing product: " + product.definition.id);
            // The outcome arrives later, in ProcessPurchase on success or OnPurchaseFailed
            // otherwise.
            m_StoreController.InitiatePurchase(product);
        }
        else
        {
            Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // The static fields stay null here, so the next Purchaser's Start tries to initialize
        // again.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Each pack pays its own gem count as gold. An unknown product pays nothing.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string id = args.purchasedProduct.definition.id;
        int gems = 0;
        // Example: "gems_250" fails the first comparison and matches the second, so gems becomes
        // 250 and 250 gold is added.
        if (String.Equals(id, product_100_gems, StringComparison.Ordinal)) gems = 100;
        else if (String.Equals(id, product_250_gems, StringComparison.Ordinal)) gems = 250;
        else if (String.Equals(id, product_500_gems, StringComparison.Ordinal)) gems = 500;
        else if (String.Equals(id, product_1000_gems, StringComparison.Ordinal)) gems = 1000;
        else if (String.Equals(id, product_5000_gems, StringComparison.Ordinal)) gems = 5000;

        if (gems > 0)
        {
            Debug.Log("ProcessPurchase: PASS. Product: " + id);
            CoinController.Static.AddGold(gems);
        }
        else
        {
            Debug.Log("ProcessPurchase: FAIL. Unrecognized product: " + id);
        }
        // Returned for unknown ids too, so Unity IAP treats every purchase as finished and does
        // not deliver it again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("OnPurchaseFailed: FAIL. Product: " + product.definition.id + ", PurchaseFailureReason: " + failureReason);
    }
}
