/*
 * Sets up Unity IAP with three consumable gem packs and one non-consumable ad removal, starts
 * purchases by product ID, and applies finished purchases to PlayerPrefs. Start calls
 * InitializePurchasing while no controller is stored. Unity IAP then calls back OnInitialized,
 * which stores the controller and extension provider in static fields shared by every instance.
 * Each Buy method routes through BuyProductID, which only starts a purchase once both fields are
 * set. ProcessPurchase grants the reward that matches the product ID and returns Complete.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so a controller stored by OnInitialized is seen by any instance; it stays null until
    /// initialization succeeds.
    /// </summary>
    private static IStoreController m_StoreController;

    private static IExtensionProvider m_StoreExtensionProvider;

    public static string PRODUCT_500_GEMS = "gems500";
    public static string PRODUCT_2000_GEMS = "gems2000";
    public static string PRODUCT_5000_GEMS = "gems5000";
    public static string PRODUCT_NO_ADS = "noads";

    /// <summary>
    /// Filled by Instance on first access.
    /// </summary>
    private static IAPManager iapManager;

    public static IAPManager Instance
    {
        get
        {
            // FindObjectOfType runs only while the cache is null and returns null if no IAPManager
            // is in the scene, so in that case the search repeats on the next access.
            if (iapManager == null)
            {
                iapManager = FindObjectOfType<IAPManager>();
            }
            return iapManager;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // Returns early once OnInitialized has stored both objects, so the products are not
        // registered again.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(PRODUCT_500_GEMS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_2000_GEMS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_5000_GEMS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_NO_ADS, ProductType.NonConsumable);

        // Asynchronous: the result comes back through OnInitialized or OnInitializeFailed on this
        // object.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Buy500Gems()
    {
        BuyProductID(PRODUCT_500_GEMS);
    }

    public void Buy2000Gems()
    {
        BuyProductID(PRODUCT_2000_GEMS);
    }

    public void Buy5000Gems()
    {
        BuyProductID(PRODUCT_5000_GEMS);
    }

    public void BuyNoAds()
    {
        BuyProductID(PRODUCT_NO_ADS);
    }

    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            // A null product means the ID was not registered with the builder in
            // InitializePurchasing.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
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
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 when TotalGems is unset, so a first 500-gem purchase stores
    /// 500, and a 2000-gem purchase made after that stores 2500.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_500_GEMS, StringComparison.Ordinal))
        {

            PlayerPrefs.SetInt("TotalGems", PlayerPrefs.GetInt("TotalGems") + 500);

        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_2000_GEMS, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("TotalGems", PlayerPrefs.GetInt("TotalGems") + 2000);

        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_5000_GEMS, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("TotalGems", PlayerPrefs.GetInt("TotalGems") + 5000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_NO_ADS, StringComparison.Ordinal))
        {
            PlayerPrefs.SetString("noAds", "adsRemoved");

            Debug.Log("you just removed ADS!");
        }

        // Returned for every ID, including ones that match no branch, so the store treats each
        // purchase as finished.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
