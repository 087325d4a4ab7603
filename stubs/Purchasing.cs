// Stand-in for the billing service's client library: it lists the products added to the builder,
// without prices, and answers every purchase as declined. It is not the real service; only a test
// can make a purchase paid, by giving the listener its own IStoreController.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, Unknown }

    public class ProductDefinition
    {
        public string id { get; set; }
        public string storeSpecificId { get; set; }
        public ProductType type { get; set; }
        public ProductDefinition(string id, ProductType type) { this.id = id; storeSpecificId = id; this.type = type; }
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; set; }
        public string localizedPriceString { get; set; }
        public ProductMetadata(string localizedTitle, string localizedPriceString)
        {
            this.localizedTitle = localizedTitle;
            this.localizedPriceString = localizedPriceString;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; set; }
        public ProductMetadata metadata { get; set; }
        public bool availableToPurchase { get; set; }
        // Title is the id and the price is empty: the stand-in knows no prices.
        public Product(string id, ProductType type)
        {
            definition = new ProductDefinition(id, type);
            metadata = new ProductMetadata(id, "");
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> list;
        public ProductCollection(IEnumerable<Product> products) { list = new List<Product>(products); }
        public Product[] all { get { return list.ToArray(); } }
        public Product WithID(string id) { return list.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IAppleExtensions { void RestoreTransactions(Action<bool> callback); }

    public interface IExtensionProvider { T GetExtension<T>(); }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();
        /// <summary>
        /// The module argument is ignored, and the builder starts with an empty product list.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
        public void AddProduct(string id, ProductType type) { products.Add(new Product(id, type)); }
    }

    public static class UnityPurchasing
    {
        // Answers at once, inside the call.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener, builder.products);
            // OnInitialized is called even when no products were added, and OnInitializeFailed is
            // not called here, though the real service can report failures such as
            // NoProductsAvailable.
            listener.OnInitialized(store, store);
        }

        private class Store : IStoreController, IExtensionProvider
        {
            private readonly IStoreListener listener;
            public ProductCollection products { get; private set; }
            public Store(IStoreListener listener, List<Product> list) { this.listener = listener; products = new ProductCollection(list); }

            public void InitiatePurchase(Product product)
            {
                Console.WriteLine("store: purchase " + product.definition.id);
                // The failure reaches the listener synchronously, inside InitiatePurchase, while
                // the real service answers the purchase later.
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            // No store extension is used on this platform.
            public T GetExtension<T>() { return default(T); }
        }
    }
}
