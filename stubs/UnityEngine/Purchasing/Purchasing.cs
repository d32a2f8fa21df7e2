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
    public enum PurchaseFailureReason { }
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

    // No store controller is handed out, so no product is ever made.
    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; }
        public string isoCurrencyCode { get; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase => false;
        public string receipt => null;
    }

    public class ProductCollection
    {
        public Product[] all { get; }
        public Product WithID(string id) => System.Array.Find(all, p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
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
        public ConfigurationBuilder AddProduct(string id, ProductType type) => this;
    }

    public abstract class UnityPurchasing
    {
        // No store is reachable from here: every initialisation fails, so nothing can be bought.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
        }
    }
}
