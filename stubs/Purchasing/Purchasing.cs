// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that initialises with the products it is given and
// answers every purchase unpaid (failed) unless a test's own call approves the next one.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider { }
	public interface IPurchasingModule { }

	/// <summary>The store's catalogue (host-facing, not Unity API): prices by product id, and the purchase answer.</summary>
	public static class StoreCatalogue
	{
		public static Dictionary<string, string> Prices = new Dictionary<string, string>();
		internal static bool approveNext;

		/// <summary>For a test's own call only: the next purchase is paid.</summary>
		public static void ApproveNextPurchase() { approveNext = true; }
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<string> ids = new List<string>();
		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
		/// <summary>
		/// The product type is dropped here; Unity IAP keeps it in the product's definition.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type) { ids.Add(id); return this; }
	}

	public class ProductDefinition
	{
		public string id;
	}

	public class ProductMetadata
	{
		public string localizedPriceString;
	}

	public class Product
	{
		public ProductDefinition definition = new ProductDefinition();
		public ProductMetadata metadata = new ProductMetadata();
		public bool availableToPurchase = true;
	}

	public class ProductCollection
	{
		public Product[] all;
		public Product WithID(string id) { return Array.Find(all, p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// OnInitialized runs at once, inside this call; in Unity IAP it arrives later,
			// asynchronously.
			listener.OnInitialized(new Store(listener, builder.ids), new Extensions());
		}

		class Extensions : IExtensionProvider { }

		class Store : IStoreController
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; private set; }

			public Store(IStoreListener listener, List<string> ids)
			{
				this.listener = listener;
				products = new ProductCollection { all = ids.ConvertAll(id => {
					Product p = new Product();
					p.definition.id = id;
					string price;
					p.metadata.localizedPriceString = StoreCatalogue.Prices.TryGetValue(id, out price) ? price : "";
					return p;
				}).ToArray() };
			}

			public void InitiatePurchase(Product product)
			{
				bool paid = StoreCatalogue.approveNext;
				StoreCatalogue.approveNext = false;
				Host.Out.WriteLine("[store] purchase " + product.definition.id + (paid ? ": paid" : ": unpaid"));
				// The result of ProcessPurchase is ignored here; in Unity IAP a Pending result
				// keeps the transaction open until it is confirmed.
				if (paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
