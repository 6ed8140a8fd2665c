/*
 * Wraps one in-app purchase through Xamarin.InAppBilling as an awaitable call. BuyProduct stores
 * the SKU, creates a TaskCompletionSource, connects to the billing service and waits. On connect,
 * the handler subscribes to the billing handler's events and checks existing purchases. It then
 * completes true, starts a purchase, or completes false in check-only mode. Each event handler
 * logs to analytics and ends, directly or after an error dialog, in OKAction or CancelAction.
 * Those two tear down the connection and set the awaited result. The parent form's activity
 * results are forwarded to the billing handler, and Dispose detaches that.
 */
using System;
using System.Linq;
using Xamarin.InAppBilling;
using Android.App;
using System.Threading.Tasks;
using Android.Content;
using System.Collections.Generic;

namespace Belrelio.Core
{
    public class BillingProcessor:IDisposable
    {
        /// <summary>
        /// This form hosts the billing UI and supplies the activity for the connection and for
        /// analytics; its ActivityResult events are forwarded, and Dispose clears it.
        /// </summary>
        Form parentForm;

        /// <summary>
        /// When true, a product that is not owned yields false instead of starting a purchase.
        /// </summary>
        bool onlyCheck;

        public BillingProcessor(Form parentForm)
        {
            this.parentForm = parentForm;
            parentForm.ActivityResult += form_ActivityResult;
        }

        private Belrelio.LocalizationService ls
        {
            get
            {
                return Belrelio.LocalizationService.Current;
            }
        }

        void form_ActivityResult(object sender, ActivityResultEventArgs e)
        {
            // Passes the result of the purchase screen on to the billing handler, which turns it
            // into the purchase events subscribed in billingConnection_OnConnected.
            billingConnection.BillingHandler.HandleActivityResult(e.RequestCode, e.ResultCode, e.Data);
        }

        public void Dispose()
        {
            if (parentForm != null)
            {
                parentForm.ActivityResult -= form_ActivityResult;
                parentForm = null;
            }
            // The connection is already null after OKAction or CancelAction, so Dispose only tears
            // it down if a purchase is still in progress.
            if (this.billingConnection != null)
                DisposeBillingConnection();
        }

        private ActivityBase Activity
        {
            get
            {
                return parentForm.Activity;
            }
        }

        public string BillingKey
        {
            get;
            set;
        }
        
        string productSku;
        InAppBillingServiceConnection billingConnection;

        /// <summary>
        /// BuyProduct awaits this; OKAction sets it to true and CancelAction sets it to false.
        /// </summary>
        TaskCompletionSource<bool> billingResult;

        public async Task<bool> BuyProduct(string productSku,bool onlyCheck=false)
        {
            this.productSku = productSku;
            this.onlyCheck = onlyCheck;
            billingResult = new TaskCompletionSource<bool>();
            // An existing connection is reused, so the error handler is attached only when a
            // connection is created.
            if (billingConnection == null)
            {
                this.billingConnection = new InAppBillingServiceConnection(this.Activity, this.BillingKey);
                this.billingConnection.OnInAppBillingError += billingConnection_OnInAppBillingError;

            }
            // The connected callback drives the rest of the flow, so it is attached before Connect
            // is called.
            billingConnection.OnConnected += billingConnection_OnConnected;
            this.billingConnection.Connect();
            // Resumes once OKAction or CancelAction sets the result: true means the product was
            // already owned or has just been bought.
            var res = await billingResult.Task;
            return res;
        }

        void billingConnection_OnInAppBillingError(InAppBillingErrorType error, string message)
        {
            GoogleAnaliticsHelper.SendEvent(Activity, "Billing", "BillingError", error.ToString() + " : " + message);
            // ShowError is not awaited: this handler returns at once, while the dialog stays open
            // and CancelAction runs after it closes.
            ShowError(message);
        }
        private async Task ShowError(string message)
        {
            // The dialog is disposed after the user dismisses it, and only then is the purchase
            // cancelled.
            using (CustomDialog d = new CustomDialog(this.parentForm,ls["License_Error"],message,DialogButtons.Ok))
            {
                await d.Show();
            }
            CancelAction();

        }
        private async Task ShowError(int responseCode)
        {
            // Response code 2 shows the network-error text and 6 shows the API-error text, both
            // ending in CancelAction; any other code cancels without a dialog.
            switch (responseCode)
            {
                case 2:
                    await ShowError(ls["License_NetworkError"]);
                    break;
                case 6:
                    await ShowError(ls["APIError"]);
                    break;
                default:
                    CancelAction();
                    break;
            }
        }
        void BillingHandler_QueryInventoryError(int responseCode, Android.OS.Bundle skuDetails)
        {
            GoogleAnaliticsHelper.SendEvent(Activity, "Billing", "InventoryError", responseCode.ToString());
            ShowError(responseCode);
         }

        void BillingHandler_OnPurchaseFailedValidation(Purchase purchase, string purchaseData,string purchaseSignature)
        {
            GoogleAnaliticsHelper.SendEvent(Activity, "Billing", "PurchaseFailedValidation", purchaseData);
            CancelAction();
        }
        void BillingHandler_OnPurchaseConsumedError(int responseCode, string token)
        {
            GoogleAnaliticsHelper.SendEvent(Activity, "Billing", "PurchaseConsumedError", responseCode.ToString());
            ShowError(responseCode);
        }
        void BillingHandler_OnPurchaseConsumed(string token)
        {
            GoogleAnaliticsHelper.SendEvent(Activity, "Billing", "PurchaseConsumed", "");
            CancelAction();
        }
        void BillingHandler_OnProductPurchasedError(int responseCode, string sku)
        {
            GoogleAnaliticsHelper.SendEvent(Activity, "Billing", "ProductPurchasedError", responseCode.ToString());
            ShowError(responseCode);
        }
        void BillingHandler_OnInvalidOwnedItemsBundleReturned(Android.OS.Bundle ownedItems)
        {
            GoogleAnaliticsHelper.SendEvent(Activity, "Billing", "InvalidOwnedItemsBundleReturned", "");
            CancelAction();
        }
        void BillingHandler_OnGetProductsError(int responseCode,Android.OS.Bundle ownedItems)
        {
            GoogleAnaliticsHelper.SendEvent(Activity, "Billing", "GetProductsError", responseCode.ToString());
            ShowError(responseCode);
        }
        void BillingHandler_InAppBillingProcesingError(string message)
        {
            GoogleAnaliticsHelper.SendEvent(Activity, "Billing", "BillingProcesingError", message);
            ShowError(message);
        }

        private void billingConnection_OnConnected()
        {
            // BillingHandler is only used once the connection reports connected; every outcome
            // event is routed to one of the handlers in this class.
            billingConnection.BillingHandler.BuyProductError +=BillingHandler_BuyProductError;
            billingConnection.BillingHandler.InAppBillingProcesingError += BillingHandler_InAppBillingProcesingError;
            billingConnection.BillingHandler.OnGetProductsError += BillingHandler_OnGetProductsError;
            billingConnection.BillingHandler.OnProductPurchased += BillingHandler_OnProductPurchased;
            billingConnection.BillingHandler.OnProductPurchasedError += BillingHandler_OnProductPurchasedError;
            billingConnection.BillingHandler.OnPurchaseFailedValidation += BillingHandler_OnPurchaseFailedValidation;
            billingConnection.BillingHandler.QueryInventoryError += BillingHandler_QueryInventoryError;
            billingConnection.BillingHandler.OnInvalidOwnedItemsBundleReturned += BillingHandler_OnInvalidOwnedItemsBundleReturned;
            billingConnection.BillingHandler.OnPurchaseConsumed += BillingHandler_OnPurchaseConsumed;
            billingConnection.BillingHandler.OnPurchaseConsumedError += BillingHandler_OnPurchaseConsumedError;
            billingConnection.BillingHandler.OnUserCanceled += BillingHandler_OnUserCanceled;

            // If the SKU is already among the owned products, the call completes true and no
            // purchase is started.
            IList<Purchase> purchases = billingConnection.BillingHandler.GetPurchases(ItemType.Product);
            if (purchases != null)
                if (purchases.Where(pp=>pp.ProductId==productSku).SingleOrDefault() != null)
                {
                    OKAction();
                    return;
                }

            // In check-only mode a product that is not owned completes false.
            if (!onlyCheck)
                billingConnection.BillingHandler.BuyProduct(productSku, ItemType.Product, "");
            else
                CancelAction();
        }
        void OKAction()
        {
            DisposeBillingConnection();
            // The connection is disposed before the result is set, so the resumed caller has no
            // connection left and the next BuyProduct builds a new one.
            billingResult.SetResult(true);
        }
        void CancelAction()
        {
            DisposeBillingConnection();
            billingResult.SetResult(false);
        }
        void BillingHandler_OnProductPurchased(int response,Purchase purchase, string purchaseData, string purchaseSignature)
        {
            // A purchase reported for a different SKU is logged as invalid and handled through its
            // response code instead of succeeding.
            if (purchase.ProductId == productSku)
            {
                GoogleAnaliticsHelper.SendEvent(Activity, "Billing", "Purchased", "OK");
                // Every successful purchase sends the same fixed amount and currency.
                GoogleAnaliticsHelper.BuyEvent(Activity, purchase.OrderId, 5, "USD");
                OKAction();
            }
            else
            {
                GoogleAnaliticsHelper.SendEvent(Activity, "Billing", "InvalidProductPurchase", productSku + " : " + purchase.ProductId);
                ShowError(response);
            }
        }
        
        void BillingHandler_BuyProductError(int responseCode, string sku)
        {
            GoogleAnaliticsHelper.SendEvent(Activity, "Billing", "ProductError", responseCode.ToString() + " : " + sku);
            ShowError(responseCode);
        }
        void BillingHandler_OnUserCanceled()
        {
            GoogleAnaliticsHelper.SendEvent(Activity, "Billing", "UserCanceled", "");
            CancelAction();
        }

        void DisposeBillingConnection()
        {
            // Disconnect is called only while the connection is connected; nulling the field
            // afterwards makes the next BuyProduct create a new connection.
            if (billingConnection.Connected)
                billingConnection.Disconnect();
            billingConnection.Dispose();
            billingConnection = null;
        }
    }
}
