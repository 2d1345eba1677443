// Stand-in for the in-app purchase store: a plain store that lists the configured products and pays only in tests.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum InitializationFailureReason { }

    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class IDs : IEnumerable
    {
        internal readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores) {
                byStore[store] = id;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return byStore.GetEnumerator();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        /// <summary>
        /// Both module arguments are ignored; AddProduct later picks the store for each product
        /// from Application.platform.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            RuntimePlatform platform = Application.platform;
            string store = platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.OSXPlayer ? AppleAppStore.Name
                : platform == RuntimePlatform.Android ? GooglePlay.Name : null;
            string storeId;
            if (store == null || storeIDs == null || !storeIDs.byStore.TryGetValue(store, out storeId)) {
                storeId = id;
            }
            products.Add(new Product(new ProductDefinition(id, storeId), null));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }

        internal ProductDefinition(string id, string storeSpecificId)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }

        internal ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        /// <summary>
        /// Always true in this stub; Unity IAP reports whether the store actually offers the
        /// product.
        /// </summary>
        public bool availableToPurchase { get { return true; } }

        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }

        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            return Array.Find(all, p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public static class UnityPurchasing
    {
        public static Dictionary<string, string> PriceStrings = new Dictionary<string, string>();

        static bool testPays;

        public static void SetTestPayment(bool pays)
        {
            testPays = pays;
        }

        /// <summary>
        /// Calls OnInitialized synchronously and never calls OnInitializeFailed. Each price comes
        /// from PriceStrings by product id, or is empty, whereas Unity IAP initializes
        /// asynchronously and gets prices from the store.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = new List<Product>();
            foreach (Product p in builder.products) {
                string price;
                if (PriceStrings == null || !PriceStrings.TryGetValue(p.definition.id, out price) || price == null) {
                    price = "";
                }
                products.Add(new Product(p.definition, new ProductMetadata(price)));
            }
            Engine.Print("Store: initialized with " + products.Count + " products: "
                + string.Join(", ", products.ConvertAll(p => p.definition.id + " " + p.metadata.localizedPriceString)));
            var store = new Store(listener, new ProductCollection(products.ToArray()));
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;

            public ProductCollection products { get; private set; }

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public void InitiatePurchase(Product product)
            {
                if (testPays) {
                    Engine.Print("Store: purchase of " + product.definition.storeSpecificId + " paid (test payment)");
                    // The PurchaseProcessingResult that is returned is ignored, so Pending needs
                    // no later confirmation here, unlike in Unity IAP.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                } else {
                    Engine.Print("Store: purchase of " + product.definition.storeSpecificId + " not paid");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return this is T extension ? extension : default(T);
            }

            /// <summary>
            /// Reports success at once and replays no purchases, whereas Unity IAP calls
            /// ProcessPurchase again for each restored item.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback)
            {
                Engine.Print("Store: transactions restored (none to restore)");
                callback(true);
            }
        }
    }
}
