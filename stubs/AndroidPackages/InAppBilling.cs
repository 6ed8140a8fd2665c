// Stand-in for the Xamarin.InAppBilling component (namespace Xamarin.InAppBilling): a billing connection to a store
// that is not there. Connecting works, nothing is owned, and buying answers that billing is unavailable (response 3):
// nothing is ever paid here. Also the component's resource class (Resource.String.library_name).
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace Xamarin.InAppBilling
{
    public delegate void OnConnectedDelegate();
    public delegate void OnInAppBillingErrorDelegate(InAppBillingErrorType error, string message);
    public delegate void BuyProductErrorDelegate(int responseCode, string sku);
    public delegate void InAppBillingProcessingErrorDelegate(string message);
    public delegate void OnGetProductsErrorDelegate(int responseCode, Bundle ownedItems);
    public delegate void OnProductPurchasedDelegate(int response, Purchase purchase, string purchaseData, string purchaseSignature);
    public delegate void OnProductPurchaseErrorDelegate(int responseCode, string sku);
    public delegate void OnPurchaseFailedValidationDelegate(Purchase purchase, string purchaseData, string purchaseSignature);
    public delegate void QueryInventoryErrorDelegate(int responseCode, Bundle skuDetails);
    public delegate void OnInvalidOwnedItemsBundleReturnedDelegate(Bundle ownedItems);
    public delegate void OnPurchaseConsumedDelegate(string token);
    public delegate void OnPurchaseConsumedErrorDelegate(int responseCode, string token);
    public delegate void OnUserCanceledDelegate();

    public enum InAppBillingErrorType
    {
    }

    public static class ItemType
    {
        public const string Product = "inapp";
    }

    public class Purchase
    {
        public string OrderId { get; set; }
        public string ProductId { get; set; }
    }

    public class InAppBillingServiceConnection : Java.Lang.Object
    {
        public InAppBillingServiceConnection(Activity activity, string publicKey)
        {
        }

        public bool Connected { get; private set; }

        public InAppBillingHandler BillingHandler { get; private set; }

        public event OnConnectedDelegate OnConnected;
        public event OnInAppBillingErrorDelegate OnInAppBillingError;

        /// <summary>
        /// Binds to the billing service; OnConnected follows on the main thread.
        /// </summary>
        public void Connect()
        {
            new Handler(Looper.MainLooper).Post(() =>
            {
                Connected = true;
                BillingHandler = new InAppBillingHandler();
                if (OnConnected != null)
                    OnConnected();
            });
        }

        public void Disconnect()
        {
            Connected = false;
            BillingHandler = null;
        }
    }

    public class InAppBillingHandler
    {
        // The store's answer to a purchase request: billing unavailable.
        const int BillingUnavailable = 3;

        internal InAppBillingHandler()
        {
        }

        public event BuyProductErrorDelegate BuyProductError;
        public event InAppBillingProcessingErrorDelegate InAppBillingProcesingError;
        public event OnGetProductsErrorDelegate OnGetProductsError;
        public event OnProductPurchasedDelegate OnProductPurchased;
        public event OnProductPurchaseErrorDelegate OnProductPurchasedError;
        public event OnPurchaseFailedValidationDelegate OnPurchaseFailedValidation;
        public event QueryInventoryErrorDelegate QueryInventoryError;
        public event OnInvalidOwnedItemsBundleReturnedDelegate OnInvalidOwnedItemsBundleReturned;
        public event OnPurchaseConsumedDelegate OnPurchaseConsumed;
        public event OnPurchaseConsumedErrorDelegate OnPurchaseConsumedError;
        public event OnUserCanceledDelegate OnUserCanceled;

        public IList<Purchase> GetPurchases(string itemType)
        {
            return new List<Purchase>();
        }

        /// <summary>
        /// No store is there to pay: the request ends with BuyProductError (billing unavailable) on the
        /// main thread.
        /// </summary>
        public void BuyProduct(string sku, string itemType, string payload)
        {
            new Handler(Looper.MainLooper).Post(() =>
            {
                if (BuyProductError != null)
                    BuyProductError(BillingUnavailable, sku);
            });
        }

        public void HandleActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }
    }

    // The component's own resource class: its one string id, which an app's Resource.UpdateIdValues copies its
    // number into.
    public class Resource
    {
        public class String
        {
            public static int library_name;
        }
    }
}
