// Stand-in for Unity IAP (UnityEngine.Purchasing): the listener, controller and extension
// interfaces and the result enums the game's PurchaseManager uses. A plain stand-in written from
// the game's calls; no store is reached and no purchase is paid.
using System;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// What the game implements to hear from the store.
    /// </summary>
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    /// <summary>
    /// The initialised store: its products and the purchase entry.
    /// </summary>
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    /// <summary>
    /// Marks a store-specific extension.
    /// </summary>
    public interface IStoreExtension
    {
    }

    /// <summary>
    /// Hands out the store-specific extensions.
    /// </summary>
    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    /// <summary>
    /// The Apple store extension: restoring earlier purchases.
    /// </summary>
    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable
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
        UserCancelled,
        PaymentDeclined,
        Unknown
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    /// <summary>
    /// How the editor's fake store would ask; kept only as a setting here.
    /// </summary>
    public enum FakeStoreUIMode
    {
        Default,
        StandardUser
    }
}
