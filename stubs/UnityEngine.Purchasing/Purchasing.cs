// Stand-in for Unity IAP (UnityEngine.Purchasing): initialising succeeds on the next frame with the
// products the code adds, each with its price and title from UnityEngine.Purchasing/Products.csv in
// the output folder (a product it doesn't list is not available); every purchase fails as unpaid,
// unless a test's own call to UnityPurchasing.AnswerPaidForTest makes the store answer paid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public interface IExtensionProvider { }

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

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
        public string localizedTitle { get; internal set; }
        public decimal localizedPrice { get; internal set; }
    }

    public class Product
    {
        public string id { get; internal set; }
        public bool availableToPurchase { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) { return all.Find(p => p.id == id); }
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
        internal readonly List<string> ids = new List<string>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type) { ids.Add(id); return this; }
    }

    public static class UnityPurchasing
    {
        private static bool answerPaid;

        /// <summary>For tests only: makes the store answer the next purchases as paid.</summary>
        public static void AnswerPaidForTest(bool paid) { answerPaid = paid; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener);
            Dictionary<string, string[]> listed = new Dictionary<string, string[]>();
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "UnityEngine.Purchasing", "Products.csv")))
            {
                string[] cells = line.Split(',');
                listed[cells[0]] = cells;
            }
            foreach (string id in builder.ids)
            {
                string[] row;
                bool known = listed.TryGetValue(id, out row);
                // The price string is always a dollar sign plus the listed value here; Unity IAP
                // gives the store's own localized string.
                store.products.all.Add(new Product { id = id, availableToPurchase = known, metadata = known
                    ? new ProductMetadata { localizedPriceString = "$" + row[1], localizedTitle = row[2], localizedPrice = decimal.Parse(row[1], CultureInfo.InvariantCulture) }
                    : new ProductMetadata { localizedPriceString = "", localizedTitle = "" } });
            }
            // OnInitialized is always answered here, even when no product is known; Unity IAP
            // reports OnInitializeFailed with NoProductsAvailable when none is available.
            EngineLoop.Post(() => listener.OnInitialized(store, store));
        }

        private class Store : IStoreController, IExtensionProvider
        {
            private readonly IStoreListener listener;
            private readonly ProductCollection collection = new ProductCollection();

            public Store(IStoreListener listener) { this.listener = listener; }
            public ProductCollection products { get { return collection; } }

            public void InitiatePurchase(Product product)
            {
                bool paid = answerPaid;
                EngineLoop.Post(() =>
                {
                    // The result of ProcessPurchase is ignored here, so a Pending purchase is
                    // never delivered again as Unity IAP does. A refused purchase is always
                    // PaymentDeclined, even for an unavailable product.
                    if (paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                    else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                });
            }
        }
    }
}
