/*
 * Sends purchases, events and screen views to Google Analytics through the EasyTracker for the
 * application context, with one shared instance exposed as Current.
 */
using System;
using Android.App;
using Android.Content;
using Google.Analytics.Tracking;
using Java.Lang;

namespace Belrelio
{
	public class AnalyticsService: IAnalyticsService		
	{
		static AnalyticsService()
		{
			Current = new AnalyticsService();
		}

		public static AnalyticsService Current { get; }

		public void BuyEvent(string transactionId, double revenue, string currency)
		{
			EasyTracker tracker = EasyTracker.GetInstance(Application.Context);
			// Tax and shipping are always sent as zero, so only the revenue is reported, under a
			// fixed affiliation name.
			tracker.Send(MapBuilder.CreateTransaction(transactionId, "In-app Store", new Java.Lang.Double(revenue), new Java.Lang.Double(0), new Java.Lang.Double(0), currency).Build());
		}

		public void TrackEvent(string category, string action, string label, int value=0)
		{
			EasyTracker tracker = EasyTracker.GetInstance(Application.Context);
			tracker.Send(MapBuilder.CreateEvent(category, action, label, new Long(value)).Build());
		}
		public void TrackView(string view)
		{
			// Views are logged as events in category View, with an empty action and the view name
			// as label.
			TrackEvent("View", "", view, 0);
		}
	}
}
