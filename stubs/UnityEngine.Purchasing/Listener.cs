// Stand-in for Unity IAP (UnityEngine.Purchasing): the listener side and its enums.
namespace UnityEngine.Purchasing {
    public interface IStoreListener {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    /// <summary>
    /// Unity IAP has more reasons, so these two have other numeric values here.
    /// </summary>
    public enum PurchaseFailureReason { ExistingPurchasePending, UserCancelled }

    public enum PurchaseProcessingResult { Complete, Pending }

    public class PurchaseEventArgs {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }
}
