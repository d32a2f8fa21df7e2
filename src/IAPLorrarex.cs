/*
 * Wraps Unity IAP for a fixed list of consumable gem products behind one shared instance.
 * InitializePurchasing registers every ID with the store, and Unity then calls OnInitialized or
 * OnInitializeFailed, which store the controller and report through the init callback.
 * BuyProductID records the requested ID and starts a purchase. When the store calls
 * ProcessPurchase with that same ID, HandBuyProduct looks up the product's index and passes the
 * ID, receipt and index to the success callback, which has to be registered through
 * onPaySuccessCallback beforehand.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPLorrarex : IStoreListener
{
    public static string[] PRODUCT_PACKAGE_GEM =
    {
        "grepgame.diamond.1",
        "grepgame.diamond.5",
        "grepgame.diamond.10",
        "grepgame.diamond.20",
        "grepgame.diamond.50",
        "grepgame.diamond.100",
        "grepgame.diamond.mc.2",
        "grepgame.diamond.mc.5"
    };
    public IStoreController m_StoreController;
    public IExtensionProvider m_StoreExtensionProvider;
    /// <summary>
    /// Holds the last product ID passed to InitiatePurchase; ProcessPurchase forwards only
    /// purchases whose ID matches it exactly.
    /// </summary>
    static string m_SelectedItemIndex = string.Empty;

    PaySuccess paysuccessCB;
    InitIAPStatus initIAPCB;

    static IAPLorrarex instance;

    string keyIAPAndroid = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    public void onPaySuccessCallback(PaySuccess func)
    {
        paysuccessCB = func;
    }

    public void onInitIAPCallback(InitIAPStatus func)
    {
        initIAPCB = func;
    }

    public static IAPLorrarex getInstance()
    {
        if (instance == null)
        {
            instance = new IAPLorrarex();
        }

        return instance;
    }

    public void InitializePurchasing(InitIAPStatus onInitIAPStatus)
    {
        // When the store is already initialized, the method returns without invoking the new
        // callback and keeps the stored one.
        if (IsInitialized())
        {
            return;
        }

        initIAPCB = onInitIAPStatus;

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(keyIAPAndroid);

        for (int i = 0; i < IAPLorrarex.PRODUCT_PACKAGE_GEM.Length; i++)
        {
            Debug.Log(IAPLorrarex.PRODUCT_PACKAGE_GEM[i]);

            builder.AddProduct(IAPLorrarex.PRODUCT_PACKAGE_GEM[i], ProductType.Consumable);
        }

        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        // Both are set together in OnInitialized, so either being null means initialization has
        // not succeeded yet.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                m_SelectedItemIndex = productId;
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

        if (initIAPCB != null)
        {
            initIAPCB(true);
        }

        Debug.Log("Available items: " + controller.products.all.Length);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);

        if (initIAPCB != null)
        {
            initIAPCB(false);
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, m_SelectedItemIndex, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("RECEIPT: {0}'", args.purchasedProduct.receipt));

            Debug.Log(string.Format("ProcessPurchase: PASS. product: '{0}'", args.purchasedProduct.definition.id));

            HandBuyProduct(args.purchasedProduct.definition.id, args.purchasedProduct.receipt);
        }

        // Complete is returned whether or not the ID matched, so the store treats every delivered
        // purchase as finished either way.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        Util.ShowToast("OnPurchaseFailed", 2f);
    }

    public void HandBuyProduct(string productId, string receipt)
    {
        for (int i = 0; i < IAPLorrarex.PRODUCT_PACKAGE_GEM.Length; i++)
        {
            // The first entry containing the ID wins: for the ".diamond.10" ID, the entry
            // ".diamond.1" does not contain the longer string, so the match is index 2.
            if (IAPLorrarex.PRODUCT_PACKAGE_GEM[i].Contains(productId))
            {
                Debug.Log("producId= " + productId);
                if (paysuccessCB != null)
                {
                    paysuccessCB(productId, receipt, i);
                }
                break;
            }
        }
    }

    public delegate void InitIAPStatus(bool status);
    /// <summary>
    /// id is the position of productId within PRODUCT_PACKAGE_GEM.
    /// </summary>
    public delegate void PaySuccess(string productId, string receipt, int id);
}
