/*
 * Wraps Unity IAP. Start registers every InAppProductId and begins initialization with this object
 * as listener. OnInitialized keeps the controller, builds the product details from store metadata
 * and publishes InAppProductSuccessEvent, while OnInitializeFailed publishes
 * InAppNotSupportedEvent instead. Purchase needs initialization to have completed. The
 * purchaseCallback field allows only one purchase at a time: it is set before InitiatePurchase and
 * cleared after ProcessPurchase reports true or OnPurchaseFailed reports false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
public class InAppManager : Singleton<InAppManager>, IStoreListener
{
    private const string TAG = "InAppManager";

    private const float TRY_AGAIN_WAIT_TIME = 6;


    /// <summary>
    /// This field is non-null only while a purchase is in flight, and it serves as the in-progress
    /// flag.
    /// </summary>
    private Action<bool> purchaseCallback;

    private IStoreController storeController;

    private IExtensionProvider storeExtensionProvider;

    private List<String> errors = new List<string>();

    private int tryQueryLimit = 10;

    private List<InAppProductDetail> products = new List<InAppProductDetail>();

    void Start()
    {

        try
        {
            var module = StandardPurchasingModule.Instance();
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(module);

            foreach (var productId in InAppProductId.ALL)
            {
                // Every id, NO_ADS included, is registered as Consumable.
                builder.AddProduct(productId.StoreCode, ProductType.Consumable);
            }

            UnityPurchasing.Initialize(this, builder);

        }
        catch (Exception e)
        {
            Log.Error(TAG, "Can't initialize InApp " + e);
        }
    }

    public void Purchase(InAppProductId productId, Action<bool> purchaseCallback)
    {
        // A second call while one is pending gets false at once and leaves the pending callback
        // untouched.
        if (this.purchaseCallback != null)
        {
            Log.Error(TAG, "Purchase already in progress");
            purchaseCallback.Invoke(false);
            return;
        }
        var product = storeController.products.WithID(productId.StoreCode);
        // A missing or unavailable product fails at once without setting the field, so later
        // purchases aren't blocked.
        if (product != null && product.availableToPurchase)
        {
            this.purchaseCallback = purchaseCallback;
            storeController.InitiatePurchase(product);
        }
        else
        {
            Log.Error(TAG, "Invalid InApp Product, product not found or is not available");
            purchaseCallback.Invoke(false);
        }
    }

    public InAppProductDetail GetProduct(InAppProductId id)
    {
        return products.Find(candidate => candidate.Id == id);
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Log.Error(TAG, "OnPurchaseFailed, reason " + p);
        purchaseCallback.Invoke(false);
        purchaseCallback = null;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // The callback gets true first. Returning Complete then tells Unity IAP the purchase is
        // finished, so it isn't delivered again.
        purchaseCallback.Invoke(true);
        purchaseCallback = null;
        return PurchaseProcessingResult.Complete;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Log.Error(TAG, "OnInitializeFailed, reason " + error);
        EventPublisher.Publish(new InAppNotSupportedEvent(error.ToString()));
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        storeExtensionProvider = extensions;
        // Details are built in ALL order. Until this runs the list is empty, so GetProduct returns
        // null.
        foreach (var productId in InAppProductId.ALL)
        {
            var product = storeController.products.WithID(productId.StoreCode);
            products.Add(new InAppProductDetail(productId, product.metadata.localizedPriceString,
            product.metadata.localizedTitle, product.metadata.localizedPrice));
        }
        EventPublisher.Publish(new InAppProductSuccessEvent(products.ToArray()));
    }
}
