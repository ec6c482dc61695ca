// Stand-in for Unity Purchasing (UnityEngine.Purchasing). No store is reached. The store starts
// with the products the game adds and answers on the next frame; every purchase it is asked for
// fails as unpaid. Only a test's own call (StandIn.Current.Pay) completes one, and a restore
// returns what was paid that way on this store account.
using System;
using System.Collections.Generic;
using System.Linq;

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
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; } = true;
        public bool hasReceipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> list = new List<Product>();
        public Product[] all { get { return list.ToArray(); } }
        public Product WithID(string id) { return list.FirstOrDefault(p => p.definition.id == id); }
        public Product WithStoreSpecificID(string id) { return list.FirstOrDefault(p => p.definition.storeSpecificId == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandIn.Store(listener);
            foreach (ProductDefinition d in builder.products)
                store.products.list.Add(new Product { definition = d, hasReceipt = StandIn.Paid.Contains(d.id), metadata = new ProductMetadata { localizedPriceString = StandIn.Price } });
            StandIn.Current = store;
            // Initialization always succeeds on the next frame and OnInitializeFailed is never
            // called, unlike Unity, which calls it when the store is unavailable or has no
            // products.
            Engine.NextFrame(() => listener.OnInitialized(store, store));
        }
    }

    /// <summary>The store the game talks to, and the test's hooks into it.</summary>
    public static class StandIn
    {
        public static string Price = "$0.99";
        public static Store Current;
        /// <summary>The product ids paid for on this store account; a restore finds them.</summary>
        public static readonly HashSet<string> Paid = new HashSet<string>();
        /// <summary>The product ids the store has been asked to buy, in order.</summary>
        public static readonly List<string> Asked = new List<string>();

        public class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            internal Store(IStoreListener listener) { this.listener = listener; }
            public ProductCollection products { get; } = new ProductCollection();
            public Product pending;

            public void InitiatePurchase(Product product)
            {
                Asked.Add(product.definition.id);
                Engine.Record("Purchase asked: " + product.definition.id);
                pending = product;
                Engine.NextFrame(() =>
                {
                    if (pending != product) return;
                    pending = null;
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                });
            }
            public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
            /// <summary>
            /// A restore only reports success on the next frame and calls ProcessPurchase for
            /// nothing, unlike Unity on Apple stores, which calls ProcessPurchase for each restored
            /// purchase.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) { Engine.NextFrame(() => callback(true)); }

            /// <summary>Test only: the pending purchase is paid.</summary>
            public void Pay()
            {
                Product p = pending;
                pending = null;
                p.hasReceipt = true;
                Paid.Add(p.definition.id);
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
            }
        }
    }
}
