// Stand-in for Unity IAP and its store (billing is not rebuilt): the editor's fake store, which
// sells the products of the project's catalogue file and answers every purchase unpaid; only a
// test's own call (FakeStore.approvesPurchases) makes it approve one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum AppStore
    {
        NotSpecified,
        GooglePlay,
        AppleAppStore,
        fake
    }

    public enum FakeStoreUIMode
    {
        Default,
        StandardUser,
        DeveloperUser
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }

        /// <summary>
        /// Kept but never read here; Unity's fake store uses it to choose whether to show a
        /// purchase dialog.
        /// </summary>
        public FakeStoreUIMode useFakeStoreUIMode { get; set; }

        /// <summary>
        /// The editor's fake store.
        /// </summary>
        public AppStore appStore
        {
            // Always the fake store; Unity reports the device's store, such as GooglePlay on a
            // Google Play build.
            get { return AppStore.fake; }
        }
    }

    public class IDs
    {
        /// <summary>
        /// Store-specific ids; the fake store sells every product under its own id.
        /// </summary>
        public void Add(string id, params string[] stores)
        {
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The store ids are dropped; Unity IAP keeps them to buy the product under each
            // store's own id.
            return AddProduct(id, type);
        }
    }

    /// <summary>
    /// The project's catalogue file, Resources/IAPProductCatalog.json beside the built assembly.
    /// </summary>
    public class ProductCatalog
    {
        public List<ProductCatalogItem> products = new List<ProductCatalogItem>();

        public ICollection<ProductCatalogItem> allProducts
        {
            get { return products; }
        }

        public static ProductCatalog LoadDefaultCatalog()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "IAPProductCatalog.json");
            return File.Exists(path) ? JsonUtility.FromJson<ProductCatalog>(File.ReadAllText(path)) : new ProductCatalog();
        }
    }

    public class ProductCatalogItem
    {
        public string id;
        public ProductType type;
        public List<StoreID> storeIDs = new List<StoreID>();
        public LocalizedProductDescription defaultDescription = new LocalizedProductDescription();
        public Price googlePrice = new Price();

        public ICollection<StoreID> allStoreIDs
        {
            get { return storeIDs; }
        }
    }

    public class StoreID
    {
        public string store;
        public string id;
    }

    public class LocalizedProductDescription
    {
        public string title;
        public string description;
    }

    public class Price
    {
        public decimal num;
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; internal set; }
        public string localizedDescription { get; internal set; }
        public decimal localizedPrice { get; internal set; }
        public string localizedPriceString { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase
        {
            // Always true; in Unity IAP it is false for a product the store could not provide.
            get { return true; }
        }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product[] all { get; }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// The fake store answers on a later frame.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new FakeStore(listener);
            EngineHost.NextFrame(() => store.Initialize(builder.products));
        }
    }

    public class FakeStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        /// <summary>
        /// Set only by a test's own call: the store then approves purchases.
        /// </summary>
        public static bool approvesPurchases;

        /// <summary>
        /// The fake store's region prices the catalogue in yuan.
        /// </summary>
        const string currency = "CNY";

        readonly IStoreListener listener;

        internal FakeStore(IStoreListener listener)
        {
            this.listener = listener;
        }

        public ProductCollection products { get; private set; }

        internal void Initialize(List<ProductDefinition> definitions)
        {
            var catalog = ProductCatalog.LoadDefaultCatalog().products;
            var sold = new List<Product>();
            foreach (var definition in definitions)
            {
                // A product absent from the catalogue file is left out; Unity asks the store, not
                // the file, for each product's details.
                var item = catalog.FirstOrDefault(x => x.id == definition.id);
                if (item != null)
                    sold.Add(new Product(definition, new ProductMetadata
                    {
                        localizedTitle = item.defaultDescription.title,
                        localizedDescription = item.defaultDescription.description,
                        localizedPrice = item.googlePrice.num,
                        localizedPriceString = "¥" + item.googlePrice.num,
                        isoCurrencyCode = currency
                    }));
            }
            products = new ProductCollection(sold.ToArray());
            if (sold.Count == 0)
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            else
                listener.OnInitialized(this, this);
        }

        public void InitiatePurchase(string productId)
        {
            var product = products.all.FirstOrDefault(x => x.definition.id == productId);
            EngineHost.NextFrame(() =>
            {
                if (product == null)
                {
                    listener.OnPurchaseFailed(
                        new Product(new ProductDefinition(productId, ProductType.Consumable), new ProductMetadata()),
                        PurchaseFailureReason.ProductUnavailable);
                }
                else if (!approvesPurchases)
                {
                    // Declines even in the default UI mode, where Unity's fake store approves.
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
                else
                {
                    product.transactionID = Guid.NewGuid().ToString("N");
                    string payload = JsonSerializer.Serialize(new Dictionary<string, string>
                    {
                        { "json", JsonSerializer.Serialize(new { productId, orderId = product.transactionID }) },
                        { "signature", "" }
                    });
                    product.receipt = JsonSerializer.Serialize(new { Store = "fake", TransactionID = product.transactionID, Payload = payload });
                    // ProcessPurchase's answer is ignored, so Pending acts as Complete; Unity
                    // keeps a Pending purchase open until ConfirmPendingPurchase is called.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
            });
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            // Answers true at once and re-sends no purchase; on Apple's store Unity passes each
            // restored purchase to ProcessPurchase.
            callback(true);
        }

        public void RegisterPurchaseDeferredListener(Action<Product> callback)
        {
        }
    }

    /// <summary>
    /// JSON text to objects: an object is a Dictionary&lt;string, object&gt;, an array a
    /// List&lt;object&gt;; invalid text gives null.
    /// </summary>
    public static class MiniJson
    {
        public static object JsonDecode(string json)
        {
            try
            {
                using (var document = JsonDocument.Parse(json))
                    return Convert(document.RootElement);
            }
            catch (Exception e) when (e is JsonException || e is ArgumentNullException)
            {
                return null;
            }
        }

        static object Convert(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    return element.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
                case JsonValueKind.Array:
                    return element.EnumerateArray().Select(Convert).ToList();
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long integer;
                    return element.TryGetInt64(out integer) ? (object)integer : element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
    }

    public enum GooglePurchaseState
    {
        Purchased,
        Cancelled,
        Refunded
    }

    public class GooglePlayReceipt : IPurchaseReceipt
    {
        public GooglePurchaseState purchaseState { get; }
    }

    public class AppleInAppPurchaseReceipt : IPurchaseReceipt
    {
        public DateTime subscriptionExpirationDate { get; }
        public DateTime cancellationDate { get; }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    public class InvalidBundleIdException : IAPSecurityException
    {
        public InvalidBundleIdException() : base("Invalid bundle id")
        {
        }
    }

    public class MissingStoreSecretException : IAPSecurityException
    {
        public MissingStoreSecretException() : base("Missing store secret")
        {
        }
    }

    /// <summary>
    /// Holds no key and always refuses.
    /// </summary>
    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        public IPurchaseReceipt[] Validate(string receipt)
        {
            throw new IAPSecurityException("The stand-in validator holds no key: receipt refused.");
        }
    }

    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
