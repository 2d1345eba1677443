/*
 * Sets up Unity IAP from three product-ID arrays filled in the Inspector and acts as the store
 * listener for purchase results. Start calls Init, which registers every ID under the same
 * identifier for the Apple App Store and Google Play and starts an asynchronous initialization.
 * OnInitialized then stores the controller and extension provider in static fields.
 * GetInitFinished reports readiness from those two fields, and the buy and restore methods only
 * log until it is true. A buy call picks an ID by array index and starts a purchase, whose outcome
 * arrives later in ProcessPurchase or OnPurchaseFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// IAP購入管理
/// </summary>
public class PurchaseManager : ManagerBase<PurchaseManager>, IStoreListener
{

    bool isInitFinished = false;

    /// <summary>
    /// The store references are static, so they survive this object being replaced and every
    /// instance sees them. Once they are set, any later Init returns at once.
    /// </summary>
    public static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // consumables product IDs 消費型 アイテム
    [SerializeField]
    private string[] kProductNameConsumable;

    // non-consumables product IDs非消費型 アイテム
    [SerializeField]
    private string[] kProductNameNonConsumable;

    // subscription auto-renewing product IDs
    [SerializeField]
    private string[] kProductNameSubscription;

    void Awake()
    {
        // シーン切り替えしても削除させない
        GameObject[] managers = GameObject.FindGameObjectsWithTag("PurchaseManager");
        // The count includes this object, so a second manager tagged PurchaseManager that arrives
        // with a new scene destroys itself, and the first one stays across loads.
        if (managers.Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

    void Start()
    {
        Init();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    override public void Init()
    {

        // The guard checks the static store references, which only OnInitialized sets, so calling
        // Init again after a failed initialization starts a new attempt.
        if (GetInitFinished())
        {
            // Already initialized.
            return;
        }

        // Create a builder
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Each entry serves as both the product ID and its store-specific ID on both stores, so
        // the Inspector value must match the ID configured in each store. An empty array adds
        // nothing.
        foreach (var productName in kProductNameConsumable)
        {
            builder.AddProduct(productName, ProductType.Consumable, new IDs
            {
                { productName,  AppleAppStore.Name },
                { productName,  GooglePlay.Name },
            });
        }

        foreach (var productName in kProductNameNonConsumable)
        {
            builder.AddProduct(productName, ProductType.NonConsumable, new IDs
            {
                { productName,  AppleAppStore.Name },
                { productName,  GooglePlay.Name },
            });
        }

        foreach (var productName in kProductNameSubscription)
        {
            builder.AddProduct(productName, ProductType.NonConsumable, new IDs
            {
                { productName,  AppleAppStore.Name },
                { productName,  GooglePlay.Name },
            });
        }

        // This returns before the stores answer; the outcome arrives in OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// 初期化終了
    /// </summary>
    override public void InitFinished()
    {
        isInitFinished = true;
    }

    /// <summary>
    /// 初期化完了しているか
    /// </summary>
    /// <returns></returns>
    public bool GetInitFinished()
    {
        // True only after OnInitialized has supplied both references; a failed initialization
        // leaves both null.
        return (m_StoreController != null && m_StoreExtensionProvider != null);
    }

    /// <summary>
    /// 消費型アイテム購入
    /// </summary>
    /// <param name="productID"></param>
    public void BuyConsumable(int productID)
    {
        // Buy the consumable product using its general identifier.
        // Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.

        BuyProductID(kProductNameConsumable[productID]);
    }

    /// <summary>
    /// 非消費型(プレミアムステータス)アイテム購入
    /// </summary>
    /// <param name="productID"></param>
    public void BuyNonConsumable(int productID)
    {
        // The argument is a position in the Inspector array, not a store ID, e.g. 0 buys the first
        // entry. The index is read here, outside BuyProductID's try block, so an out-of-range
        // value throws to the caller.
        BuyProductID(kProductNameNonConsumable[productID]);
    }

    /// <summary>
    /// 契約型(サブスクリプション)購入
    /// </summary>
    /// <param name="productID"></param>
    public void BuySubscription(int productID)
    {
        BuyProductID(kProductNameSubscription[productID]);
    }

    /// <summary>
    /// アイテム購入処理
    /// </summary>
    /// <param name="productId"></param>
    void BuyProductID(string productId)
    {
        // Exceptions from the lookup or from starting the purchase are logged and swallowed, so
        // this method gives callers no signal of failure.
        try
        {
            if (GetInitFinished())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    // This is reached only for a product the store knows and can sell; otherwise
                    // the else branch logs and the caller gets no callback.
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        // Complete the unexpected exception handling ...
        catch (Exception e)
        {
            // ... by reporting any unexpected exception for later diagnosis.
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    // Restore purchases previously made
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!GetInitFinished())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            // Stopping here keeps the extension provider from being used while it is still null.
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // Only iPhone and macOS players take this branch; every other platform logs and
            // returns.
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    //  
    // --- IStoreListener
    //
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }

    /// <summary>
    /// This only logs. The store references stay null, so every buy and restore call keeps failing
    /// until Init is called again and succeeds.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// The arrays are checked in the order consumable, non-consumable, subscription, so an ID
    /// listed in more than one array is handled as the first match. Only consumables grant anything
    /// here. Every case, unrecognized IDs included, returns Complete, so the store does not deliver
    /// the purchase again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (System.Array.IndexOf(kProductNameConsumable, args.purchasedProduct.definition.id) >= 0)
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // The coin grant uses the 1-based position in kProductNameConsumable, e.g. the second
            // entry calls AddCoin(2), so reordering the Inspector array changes what each product
            // grants.
            int productId = System.Array.IndexOf(kProductNameConsumable, args.purchasedProduct.definition.id);
            BuyGoldManager.Instance.AddCoin(productId + 1);
        }
        // Or ... a non-consumable product has been purchased by this user.
        else if (System.Array.IndexOf(kProductNameNonConsumable, args.purchasedProduct.definition.id) >= 0)
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... a subscription product has been purchased by this user.
        else if (System.Array.IndexOf(kProductNameSubscription, args.purchasedProduct.definition.id) >= 0)
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// This logs the store-specific ID, which for both registered stores is the same text as the
    /// product ID passed to AddProduct.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }
}
