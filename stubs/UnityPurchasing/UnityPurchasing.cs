// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing stand-in that always answers unpaid: the store holds
// the products the game registers through ConfigurationBuilder (no price known: 0, empty price text and currency),
// initializes at once, and fails every purchase on the next frame (OnPurchaseFailed, PaymentDeclined).
// Only a test's own call, StandInStore.CompletePurchaseForTest, hands a purchase to the listener's ProcessPurchase.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }
	public enum InitializationFailureReason { }

	public interface IExtensionProvider { }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId, string payload);
		void ConfirmPendingPurchase(Product product);
	}

	public class ProductMetadata
	{
		public string localizedPriceString = "", isoCurrencyCode = "";
		public decimal localizedPrice;
	}

	public class Product
	{
		internal string id;
		public string receipt { get; internal set; }
		public ProductMetadata metadata { get; private set; }

		internal Product(string id)
		{
			this.id = id;
			metadata = new ProductMetadata();
		}
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id)
		{
			return all.Find(p => p.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product product)
		{
			purchasedProduct = product;
		}
	}

	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
			{
				ids.Add(new KeyValuePair<string, string>(store, id));
			}
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return ids.GetEnumerator(); }
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		/// <summary>
		/// The type and store IDs are ignored in this stub, while Unity IAP keeps both in the
		/// product's definition.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			products.all.Add(new Product(id));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StandInStore.listener = listener;
			StandInStore.controller = new StandInStore(builder.products);
			// This stub calls OnInitialized inside Initialize itself, while Unity IAP reports
			// initialization later, asynchronously.
			listener.OnInitialized(StandInStore.controller, StandInStore.controller);
		}
	}

	public class StandInStore : IStoreController, IExtensionProvider
	{
		internal static IStoreListener listener;
		internal static StandInStore controller;
		public static readonly List<string> Confirmed = new List<string>();

		public ProductCollection products { get; private set; }

		internal StandInStore(ProductCollection products)
		{
			this.products = products;
		}

		/// <summary>
		/// Unlike Unity IAP, this stub ignores the payload and opens no store flow, and an unknown
		/// id fails with ProductUnavailable only on the next frame.
		/// </summary>
		public void InitiatePurchase(string productId, string payload)
		{
			Product product = products.WithID(productId);
			Action fail = null;
			fail = () =>
			{
				Host.FrameUpdate -= fail;
				listener.OnPurchaseFailed(product, product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined);
			};
			Host.FrameUpdate += fail;
		}

		public void ConfirmPendingPurchase(Product product)
		{
			// This stub only records the id in Confirmed, while Unity IAP finishes the pending
			// transaction with the store.
			Confirmed.Add(product.id);
		}

		public static PurchaseProcessingResult CompletePurchaseForTest(string productId, string receipt)
		{
			Product product = controller.products.WithID(productId);
			product.receipt = receipt;
			return listener.ProcessPurchase(new PurchaseEventArgs(product));
		}
	}
}
