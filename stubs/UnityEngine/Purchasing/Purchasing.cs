// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: it always answers unpaid, nothing can be bought.
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
    public interface IStoreConfiguration { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete }

    public interface IExtensionProvider { }
    public interface IGooglePlayConfiguration : IStoreConfiguration { void SetPublicKey(string key); }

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

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
    }

    // no price is known here
    public class ProductMetadata
    {
        public decimal localizedPrice { get; }
        public string isoCurrencyCode { get; } = "";
    }

    // A product of the store; only a paid purchase has a receipt.
    public class Product
    {
        public Product(string id, string receipt = null)
        {
            definition = new ProductDefinition { id = id, storeSpecificId = id };
            this.receipt = receipt;
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        /// <summary>
        /// This is always true here, while in Unity IAP it reflects whether the store offers the
        /// product.
        /// </summary>
        public bool availableToPurchase => true;
        public string receipt { get; }
    }

    public class ProductCollection
    {
        public ProductCollection(Product[] all) { this.all = all; }
        public Product[] all { get; }
        public Product WithID(string id) => System.Array.Find(all, p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
    }

    // The store the stand-in hands out: it lists the products asked for and answers every purchase unpaid.
    class UnpaidStore : IStoreController, IExtensionProvider
    {
        public IStoreListener listener;
        public ProductCollection products { get; set; }
        /// <summary>
        /// OnPurchaseFailed runs before InitiatePurchase returns, while Unity IAP reports the
        /// outcome later, once the store has answered.
        /// </summary>
        public void InitiatePurchase(Product product) => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    class GooglePlayConfiguration : IGooglePlayConfiguration
    {
        public void SetPublicKey(string key) { }
    }

    public class ConfigurationBuilder
    {
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
        public T Configure<T>() where T : IStoreConfiguration => (T)(IStoreConfiguration)new GooglePlayConfiguration();
        internal readonly System.Collections.Generic.List<Product> products = new System.Collections.Generic.List<Product>();
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(id));
            return this;
        }
    }

    public abstract class UnityPurchasing
    {
        // No real store is reachable from here: the store handed out answers every purchase unpaid.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new UnpaidStore { listener = listener, products = new ProductCollection(builder.products.ToArray()) };
            // OnInitialized runs before Initialize returns, while Unity IAP calls back later, once
            // the store has answered.
            listener.OnInitialized(store, store);
        }
    }
}
