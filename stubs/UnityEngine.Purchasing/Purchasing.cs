// Stand-in for Unity IAP (UnityEngine.Purchasing): billing. The store knows the builder's products with a price each; a purchase answers unpaid unless a test lets the next one pay.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum InitializationFailureReason { PurchasingUnavailable }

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

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IPurchasingModule
    {
        string storeName { get; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public string storeName
        {
            get
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
                    return AppleAppStore.Name;
                return GooglePlay.Name;
            }
        }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    // Store-specific identifiers of one product, keyed by store name.
    public class IDs : IEnumerable
    {
        Dictionary<string, string> idByStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
                idByStore[store] = id;
        }

        public string ForStore(string store)
        {
            string id;
            return idByStore.TryGetValue(store, out id) ? id : null;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return idByStore.GetEnumerator();
        }
    }

    public class ConfigurationBuilder
    {
        IPurchasingModule module;
        internal List<ProductDefinition> products = new List<ProductDefinition>();

        ConfigurationBuilder(IPurchasingModule module)
        {
            this.module = module;
        }

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder(module);
        }

        public void AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, id, type));
        }

        public void AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string storeSpecificId = storeIDs.ForStore(module.storeName);
            products.Add(new ProductDefinition(id, storeSpecificId ?? id, type));
        }
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
        public ProductType type;

        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        public string isoCurrencyCode;
        public decimal localizedPrice;

        public ProductMetadata(string isoCurrencyCode, decimal localizedPrice)
        {
            this.isoCurrencyCode = isoCurrencyCode;
            this.localizedPrice = localizedPrice;
        }
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase;

        public Product(ProductDefinition definition, ProductMetadata metadata, bool availableToPurchase)
        {
            this.definition = definition;
            this.metadata = metadata;
            this.availableToPurchase = availableToPurchase;
        }
    }

    public class ProductCollection
    {
        List<Product> all;

        public ProductCollection(List<Product> all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public static class UnityPurchasing
    {
        static bool nextPurchasePays;

        static UnityPurchasing()
        {
            Engine.Resetting += () => nextPurchasePays = false;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreStandIn store = new StoreStandIn(listener, builder.products);
            Engine.NextFrame(() => listener.OnInitialized(store, store));
        }

        // For tests only: exactly the next InitiatePurchase is paid.
        public static void LetNextPurchasePay()
        {
            nextPurchasePays = true;
        }

        internal static bool TakeNextPurchasePays()
        {
            bool pays = nextPurchasePays;
            nextPurchasePays = false;
            return pays;
        }
    }

    // The store behind the controller: its price list, in US dollars, and the purchases it answers.
    class StoreStandIn : IStoreController, IExtensionProvider, IAppleExtensions
    {
        const string currency = "USD";
        const decimal defaultPrice = 0.99m;
        static readonly Dictionary<string, decimal> prices = new Dictionary<string, decimal>
        {
            { "consumable", 0.99m },
            { "consumable_2", 4.99m },
        };

        IStoreListener listener;
        ProductCollection productCollection;

        public StoreStandIn(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            List<Product> all = new List<Product>();
            foreach (ProductDefinition definition in definitions)
            {
                decimal price;
                if (!prices.TryGetValue(definition.storeSpecificId, out price))
                    price = defaultPrice;
                all.Add(new Product(definition, new ProductMetadata(currency, price), true));
            }
            productCollection = new ProductCollection(all);
        }

        public ProductCollection products
        {
            get { return productCollection; }
        }

        public void InitiatePurchase(Product product)
        {
            bool pays = UnityPurchasing.TakeNextPurchasePays();
            Engine.NextFrame(() =>
            {
                if (pays)
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                else
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            });
        }

        public T GetExtension<T>()
        {
            return this is T ? (T)(object)this : default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            Engine.NextFrame(() => callback(false));
        }
    }
}
