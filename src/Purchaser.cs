/*
 * Sets up Unity IAP with two consumable products and one non-consumable, then starts purchases by
 * product ID. The store controller and extension provider are kept in static fields once
 * OnInitialized delivers them. Buy and restore calls check that state first and only log when the
 * store is not ready. ProcessPurchase passes each matching product ID to masterControl and reports
 * the purchase complete. GetPrices reads localized price strings from the controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener {
	public static Purchaser Instance { get; set; }
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

	public static string PRODUCT_15_HINT = "item_buy_hints";
	public static string PRODUCT_10_SKIP = "item_buy_skips";
	public static string PRODUCT_REMOVE_ADS = "remove_ads";

    public MasterControl masterControl;
	List<string> prices = new List<string>();
	private void Awake() {

		// The first instance becomes the shared one; later instances leave it unchanged.
		if (Instance == null) {
			Instance = this;
		}
	}
	// Use this for initialization
	void Start () {
		// The controller is static, so a later instance skips initialization once a store
		// controller exists.
		if (m_StoreController == null)
			InitializePurchasing();
	}

	public void InitializePurchasing() {
		if (IsInitialized())
			return;
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		builder.AddProduct(PRODUCT_15_HINT, ProductType.Consumable);
        builder.AddProduct(PRODUCT_10_SKIP, ProductType.Consumable);
        builder.AddProduct(PRODUCT_REMOVE_ADS, ProductType.NonConsumable);
		UnityPurchasing.Initialize(this, builder);
	}
	private bool IsInitialized() {
		// OnInitialized sets both fields together; until then every purchase and restore call only
		// logs a failure.
		return (m_StoreController != null) && (m_StoreExtensionProvider != null);
	}
	public void BuyHints() {
		BuyProductID(PRODUCT_15_HINT);

	}
    public void BuySkip() {
        BuyProductID(PRODUCT_10_SKIP);
    }
    public void BuyRemoveAds() {
        BuyProductID(PRODUCT_REMOVE_ADS);
    }
    private void BuyProductID(string productId) {
        if (IsInitialized()) {
            Product product = m_StoreController.products.WithID(productId);
            // The product must be in the configured list and currently available from the store;
            // otherwise nothing is bought.
            if (product != null && product.availableToPurchase) {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases() {
        if (!IsInitialized()) {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is attempted only on iPhone and macOS players; on every other platform it just
        // logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The callback reports whether the restore request succeeded; restored products arrive
            // through ProcessPurchase.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {	
		if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_15_HINT, StringComparison.Ordinal)) {
            masterControl.OnPurchased(PRODUCT_15_HINT);
        }
        if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_10_SKIP, StringComparison.Ordinal)) {
            masterControl.OnPurchased(PRODUCT_10_SKIP);
        }
        if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_REMOVE_ADS, StringComparison.Ordinal)) {
            masterControl.OnPurchased(PRODUCT_REMOVE_ADS);
        }		
        // Complete is returned for every product, including unmatched IDs, so Unity IAP treats the
        // transaction as finished and does not deliver it again.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

	public List<string> GetPrices () {
		// This assumes initialization has finished. Prices are appended in the controller's
		// product order to a field list that keeps entries from earlier calls.
		foreach (Product p in m_StoreController.products.all)
		{
			Debug.Log(p.metadata.localizedTitle + " " + p.metadata.localizedPriceString);
			prices.Add(p.metadata.localizedPriceString);
		}
		return prices;
	}

	
}
