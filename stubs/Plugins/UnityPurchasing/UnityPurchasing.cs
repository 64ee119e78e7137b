// Stand-in for Unity IAP (UnityEngine.Purchasing): UnityPurchasing.Initialize and the store it
// sets up. A plain stand-in: no store is reached. Initialising answers OnInitialized with the
// builder's products (OnInitializeFailed when there are none); every purchase answers
// OnPurchaseFailed with PaymentDeclined (unpaid); restoring answers true and brings nothing back.
// Only a test's own call can change the purchase answer, through StandInStore.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        /// <summary>
        /// Sets up the store from the builder and answers the listener at once.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                Debug.Log("UnityPurchasing: no products, initialisation failed");
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in builder.products)
            {
                products.Add(new Product(definition, true));
            }
            StandInStoreController controller = new StandInStoreController(listener, new ProductCollection(products));
            Debug.Log("UnityPurchasing: initialised with " + products.Count + " product(s)");
            listener.OnInitialized(controller, new StandInExtensionProvider());
        }
    }

    /// <summary>
    /// The answers of the stand-in store. Defaults: a purchase fails unpaid, a restore completes
    /// with nothing restored. For tests only: nothing in src or the example sets these.
    /// </summary>
    public static class StandInStore
    {
        /// <summary>
        /// Decides a purchase: return true to have it go through (ProcessPurchase is called).
        /// Null, the default, fails every purchase.
        /// </summary>
        public static Func<Product, bool> PurchaseSucceeds = null;

        /// <summary>
        /// The reason a failed purchase gives.
        /// </summary>
        public static PurchaseFailureReason FailureReason = PurchaseFailureReason.PaymentDeclined;

        /// <summary>
        /// What RestoreTransactions answers (whether the restore itself completed). It never
        /// brings back a purchase.
        /// </summary>
        public static bool RestoreResult = true;

        /// <summary>
        /// Puts the defaults back.
        /// </summary>
        public static void Reset()
        {
            PurchaseSucceeds = null;
            FailureReason = PurchaseFailureReason.PaymentDeclined;
            RestoreResult = true;
        }
    }

    internal class StandInStoreController : IStoreController
    {
        private readonly IStoreListener listener;

        public ProductCollection products { get; private set; }

        public StandInStoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        /// <summary>
        /// Answers at once: ProcessPurchase only when StandInStore.PurchaseSucceeds says so,
        /// otherwise OnPurchaseFailed.
        /// </summary>
        public void InitiatePurchase(Product product)
        {
            Func<Product, bool> decide = StandInStore.PurchaseSucceeds;
            if (product != null && decide != null && decide(product))
            {
                Debug.Log("UnityPurchasing: purchase of " + product.definition.id + " went through (test answer)");
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            else
            {
                Debug.Log("UnityPurchasing: purchase of " + (product == null ? "null" : product.definition.id) + " not paid");
                listener.OnPurchaseFailed(product, StandInStore.FailureReason);
            }
        }
    }

    internal class StandInExtensionProvider : IExtensionProvider
    {
        public T GetExtension<T>() where T : IStoreExtension
        {
            object extension = new StandInAppleExtensions();
            if (extension is T)
            {
                return (T)extension;
            }
            return default(T);
        }
    }

    internal class StandInAppleExtensions : IAppleExtensions
    {
        public void RestoreTransactions(Action<bool> callback)
        {
            Debug.Log("UnityPurchasing: restore answers " + StandInStore.RestoreResult + ", nothing restored");
            if (callback != null)
            {
                callback(StandInStore.RestoreResult);
            }
        }
    }
}
