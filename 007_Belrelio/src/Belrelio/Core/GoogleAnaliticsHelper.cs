/*
 * Extension methods on an Android Context that send Google Analytics events and in-app purchase
 * transactions through the context's EasyTracker instance.
 */
using System;
using Android.Content;
using Google.Analytics.Tracking;

namespace Belrelio.Core
{
    public static class GoogleAnaliticsHelper
    {
        public static void SendEvent(this Context context, string actionCategory, string actionName, string actionLabel)
        {
            EasyTracker tracker = EasyTracker.GetInstance(context);
            // A null Long sends the event without a numeric value.
            tracker.Send(MapBuilder.CreateEvent(actionCategory, actionName, actionLabel, (Java.Lang.Long)null).Build());
        }

        public static void BuyEvent(this Context context, string transactionId, double revenue, string currency)
        {           
            EasyTracker tracker = EasyTracker.GetInstance(context);
            // Affiliation is fixed to In-app Store, tax and shipping are zero, and revenue is sent
            // in the given currency.
            tracker.Send(MapBuilder.CreateTransaction(
                    transactionId, "In-app Store", new Java.Lang.Double(revenue), new Java.Lang.Double(0.0), new Java.Lang.Double(0.0), currency).Build());
        }
    }
}
