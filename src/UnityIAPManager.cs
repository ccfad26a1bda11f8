/*
 * Starts Unity IAP with both product id families and sends each purchase result to the screen that
 * asked for it. Awake begins store initialization while no controller is held, and OnInitialized
 * copies localized prices into RALVENIXGameConstants.DynamicPrices by product index. BuyProductID
 * picks a handler and then starts the purchase. ProcessPurchase calls that handler, and both it
 * and OnPurchaseFailed clear it. Only one handler is ever held, so a new purchase replaces any
 * pending one.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

// Persistent billing singleton. A purchase result goes back to the screen that asked for it.
public class UnityIAPManager : MonoBehaviour, IStoreListener
{
	static UnityIAPManager _instance;
	/// <summary>
	/// Static, so every manager instance shares one store connection and a later Awake skips
	/// initialization once a controller exists.
	/// </summary>
	static IStoreController storeController;
	// The product ids of both id families, in the order of RALVENIXGameConstants.DynamicPrices.
	static readonly string[][] productIDs = {
		new string[] { "com.ralnovan.fdus.unlockall", "com.ralnovan.fdus.coinpack1", "com.ralnovan.fdus.coinpack2", "com.ralnovan.fdus.coinpack3", "com.ralnovan.fdus.coinpack4", "com.ralnovan.fdus.coinpack5", "com.ralnovan.fd.removeads", "com.ralnovan.fdus.unlockmode",
			"com.ralnovan.fdus.coinpack6", "com.ralnovan.fdus.coinpack7", "com.ralnovan.fdus.offers", "com.ralnovan.fdus.offers2", "com.ralnovan.fdus.offers3", "com.ralnovan.fdus.offers4", "com.ralnovan.fdus.offers5", "com.ralnovan.fdus.offers6" },
		new string[] { "com.ralnovan.fashiondiva.unlockall", "com.ralnovan.fashiondiva.coinpack1", "com.ralnovan.fashiondiva.coinpack2", "com.ralnovan.fashiondiva.coinpack3", "com.ralnovan.fashiondiva.coinpack4", "com.ralnovan.fashiondiva.coinpack5", "com.ralnovan.fduds.removeads", "com.ralnovan.fashiondiva.unlockmode",
			"com.ralnovan.fashiondiva.coinpack6", "com.ralnovan.fashiondiva.coinpack7", "com.ralnovan.fashiondiva.offers1", "com.ralnovan.fashiondiva.offers2", "com.ralnovan.fashiondiva.offers3", "com.ralnovan.fashiondiva.offers4", "com.ralnovan.fashiondiva.offers5", "com.ralnovan.fashiondiva.offers6" }
	};
	// Shared: the store reports to the listener it was first initialized with.
	static Action<string, bool> purchaseHandler;

	public static UnityIAPManager instance
	{
		get
		{
			// AddComponent runs Awake at once, and Awake assigns _instance, so the new component
			// is what gets returned.
			if (_instance == null)
				new GameObject("UnityIAPManager").AddComponent<UnityIAPManager>();
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
		if (storeController == null)
		{
			ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			// Within each family, indices 1 to 5 and 8 onward are Consumable, and 0, 6 and 7 are
			// NonConsumable. Because && binds tighter than ||, the test reads (1 ≤ i ≤ 5) or i ≥
			// 8. For example, i = 6 gives NonConsumable and i = 9 gives Consumable.
			foreach (string[] family in productIDs)
				for (int i = 0; i < family.Length; i++)
					builder.AddProduct(family[i], i >= 1 && i <= 5 || i >= 8 ? ProductType.Consumable : ProductType.NonConsumable);
			UnityPurchasing.Initialize(this, builder);
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		storeController = controller;
		// Both families write into the same DynamicPrices slots by index, so where both have a
		// price the second family's value wins. A missing product or an empty price leaves the
		// slot as it was.
		foreach (string[] family in productIDs)
		{
			for (int i = 0; i < family.Length; i++)
			{
				Product product = controller.products.WithID(family[i]);
				if (product != null && !string.IsNullOrEmpty(product.metadata.localizedPriceString))
					RALVENIXGameConstants.DynamicPrices[i] = product.metadata.localizedPriceString;
			}
		}
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("UnityIAPManager: billing not initialized: " + error);
	}

	// Each screen stores the id it buys before calling this; the one holding it gets the result.
	public void BuyProductID(string productId)
	{
		// The handler is set before availability is checked, so even an unavailable product
		// replaces any pending handler.
		purchaseHandler = HandlerFor(productId);
		// While there is no controller (initialization still running or failed), product is null
		// and nothing is bought.
		Product product = storeController == null ? null : storeController.products.WithID(productId);
		if (product != null && product.availableToPurchase)
			storeController.InitiatePurchase(product);
		else
			Debug.Log("UnityIAPManager: product not available: " + productId);
	}

	/// <summary>
	/// Tries receivers in order: the promoted offer, then the CoinPackHandler whose currentOfferId
	/// matches, then EndScreenOffer when its id matches, then Store for any id. It gives null only
	/// when none of these exists.
	/// </summary>
	Action<string, bool> HandlerFor(string productId)
	{
		PromotionsManager promotions = PromotionsManager.instance;
		if (promotions != null && promotions.promotedIAPID == productId)
		{
			// The promoted id goes to the special-offer inventory while the multiple-upsell panel
			// is visible, and to the promotion inventory otherwise.
			if (promotions.multipleUpsellOffers_panel.activeSelf)
				return promotions.UpdateSpecialOfferInventory;
			return promotions.UpdatePromotionInventory;
		}
		// Each pack button of the level holds its own id; CoinPackHandler.instance is only the last one started.
		CoinPackHandler coinPack = Array.Find(FindObjectsOfType<CoinPackHandler>(), c => c.currentOfferId == productId);
		if (coinPack != null)
			return coinPack.UpdateInventory;
		EndScreenOffer endScreenOffer = EndScreenOffer.instance;
		// This handler drops invalid results and passes only the item on, unlike the others, which
		// receive the validity flag.
		if (endScreenOffer != null && endScreenOffer.currentOfferId == productId)
			return (item, isValid) => { if (isValid) endScreenOffer.UpdateInventory(item); };
		if (Store.instance != null)
			return Store.instance.UpdateInventory;
		return null;
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		// The flag passed on is whether the product has a receipt. Complete is returned even with
		// no handler, so the store treats the purchase as finished and does not deliver it again.
		if (purchaseHandler != null)
			purchaseHandler(e.purchasedProduct.definition.id, e.purchasedProduct.hasReceipt);
		purchaseHandler = null;
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.Log("UnityIAPManager: purchase of " + product.definition.id + " failed: " + reason);
		// Clearing here keeps a later ProcessPurchase from reaching the screen whose purchase
		// failed.
		purchaseHandler = null;
	}
}
