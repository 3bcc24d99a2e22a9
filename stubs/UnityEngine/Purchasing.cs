// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that answers unpaid; only a test's own call
// (FakeStore.paid = true) makes it paid. Store answers arrive on the next engine frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public static class FakeStore
    {
        public static bool paid;
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum Result
    {
        True,
        False,
        Unsupported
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

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IStoreConfiguration
    {
    }

    public interface IAppleConfiguration : IStoreConfiguration
    {
        bool canMakePayments { get; }
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class Product
    {
        internal string id;
        internal ProductType type;

        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }

        public bool hasReceipt
        {
            get { return !string.IsNullOrEmpty(receipt); }
        }

        internal Product(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        internal void Pay()
        {
            transactionID = Guid.NewGuid().ToString("N");
            receipt = "{\"Store\":\"fake\",\"TransactionID\":\"" + transactionID + "\",\"Payload\":\"" + id + "\"}";
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; }

        internal ProductCollection(Product[] products)
        {
            all = products;
        }

        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public class SubscriptionInfo
    {
        private readonly bool subscribed;

        internal SubscriptionInfo(bool subscribed)
        {
            this.subscribed = subscribed;
        }

        public Result isSubscribed()
        {
            return subscribed ? Result.True : Result.False;
        }

        public Result isFreeTrial()
        {
            return Result.False;
        }
    }

    public class SubscriptionManager
    {
        private readonly Product product;

        public SubscriptionManager(Product product, string intro_json)
        {
            this.product = product;
        }

        public SubscriptionInfo getSubscriptionInfo()
        {
            return new SubscriptionInfo(product.hasReceipt);
        }
    }

    public class ConfigurationBuilder
    {
        internal List<(string id, ProductType type)> products = new List<(string, ProductType)>();
        private readonly FakeConfiguration configuration = new FakeConfiguration();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            return configuration is T t ? t : default(T);
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add((id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Product[] products = builder.products.Select(p => new Product(p.id, p.type)).ToArray();
            FakeController controller = new FakeController(listener, new ProductCollection(products));
            FakeExtensions extensions = new FakeExtensions();
            Engine.Later(() =>
            {
                if (FakeStore.paid)
                    foreach (Product p in products)
                        if (p.type == ProductType.Subscription)
                            p.Pay();
                listener.OnInitialized(controller, extensions);
            });
        }
    }

    internal class FakeConfiguration : IAppleConfiguration
    {
        public bool canMakePayments
        {
            get { return FakeStore.paid; }
        }
    }

    internal class FakeExtensions : IExtensionProvider, IAppleExtensions
    {
        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T t ? t : default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            callback(true);
        }
    }

    internal class FakeController : IStoreController
    {
        private readonly IStoreListener listener;

        public ProductCollection products { get; }

        internal FakeController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public void InitiatePurchase(string productId)
        {
            Engine.Later(() =>
            {
                Product product = products.WithID(productId);
                if (FakeStore.paid)
                {
                    product.Pay();
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            });
        }
    }
}
