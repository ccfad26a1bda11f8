// Stand-in for Prime31 In App Billing (IAP, GoogleIAB): billing answers unpaid and knows no products; a purchase succeeds only after a test sets succeedNextPurchase.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public class IAPProduct
	{
		public string productId, price, description, currencyCode;
	}

	public class GooglePurchase
	{
		public string productId;
	}

	public class GoogleSkuInfo
	{
	}

	public static class IAP
	{
		public static bool succeedNextPurchase;
		public static List<string> purchaseRequests = new List<string>();
		public static List<GooglePurchase> androidPurchasedItems = new List<GooglePurchase>();

		public static void init(string androidPublicKey)
		{
			// Billing always reports itself supported.
			P31Dispatcher.post(GoogleIABManager.billingSupported);
		}

		public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
		{
			P31Dispatcher.post(() => completionHandler(new List<IAPProduct>()));
		}

		public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler) { purchase(productId, false, completionHandler); }
		public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler) { purchase(productId, true, completionHandler); }

		static void purchase(string productId, bool owned, Action<bool, string> completionHandler)
		{
			purchaseRequests.Add(productId);
			bool ok = succeedNextPurchase;
			// The flag is cleared at once, so only the single next purchase succeeds and later
			// ones fail with "billing unavailable".
			succeedNextPurchase = false;
			// Only non-consumable purchases are remembered, so queryInventory lists those alone.
			if (ok && owned)
				androidPurchasedItems.Add(new GooglePurchase { productId = productId });
			P31Dispatcher.post(() => completionHandler(ok, ok ? null : "billing unavailable"));
		}
	}

	public static class GoogleIAB
	{
		public static void queryInventory(string[] skus)
		{
			var purchases = new List<GooglePurchase>(IAP.androidPurchasedItems);
			P31Dispatcher.post(() => GoogleIABManager.queryInventorySucceeded(purchases, new List<GoogleSkuInfo>()));
		}
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;

		internal static void billingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
		internal static void queryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
	}
}
