// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that answers unpaid; a purchase succeeds only after a test calls UnityPurchasing.ApproveNextPurchase().
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public interface IExtensionProvider { }
	public interface IPurchasingModule { }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public class ProductDefinition { public string id { get; internal set; } }
	public class ProductMetadata { public string localizedPriceString { get; internal set; } = string.Empty; }

	public class Product
	{
		public ProductDefinition definition { get; } = new ProductDefinition();
		public ProductMetadata metadata { get; } = new ProductMetadata();
		/// <summary>
		/// Always true here; in Unity IAP this reflects what the store reports for the product.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		public bool hasReceipt { get; internal set; }
	}

	public class ProductCollection
	{
		public Product[] all { get; internal set; }
		public Product WithID(string id) { return System.Array.Find(all, p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal List<Product> products = new List<Product>();
		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			Product product = new Product();
			product.definition.id = id;
			products.Add(product);
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static bool approveNext;

		// Test hook: the next purchase is paid.
		public static void ApproveNextPurchase() { approveNext = true; }

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// Calls OnInitialized at once, inside Initialize, and passes null extensions; Unity
			// IAP answers later, once the store replies, and passes an extension provider.
			listener.OnInitialized(new Controller(listener, builder.products.ToArray()), null);
		}

		class Controller : IStoreController
		{
			IStoreListener listener;
			public ProductCollection products { get; }
			public Controller(IStoreListener listener, Product[] all) { this.listener = listener; products = new ProductCollection { all = all }; }

			public void InitiatePurchase(Product product)
			{
				if (!approveNext)
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				approveNext = false;
				product.hasReceipt = true;
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}
		}
	}
}
