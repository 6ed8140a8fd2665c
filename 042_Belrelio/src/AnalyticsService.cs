/*
 * Reports screen views as page-view hits through the GoogleAnalyticsTracker library, opening a
 * fresh tracker for each view.
 */
using System;
using GoogleAnalyticsTracker.Simple;
using GoogleAnalyticsTracker.Core;
using System.Security;

namespace Belrelio
{
	public class AnalyticsService : IAnalyticsService
	{
		public AnalyticsService()
		{
		}

		public void BuyEvent(string transactionId, double revenue, string currency)
		{
			throw new NotImplementedException();
		}

		public void TrackEvent(string category, string action, string label, int value)
		{
		}

		/// <summary>
		/// Being async void, this returns at the first await and callers cannot wait for the hit;
		/// any failure is caught and dropped.
		/// </summary>
		public async void TrackView(string view)
		{
			try
			{
				using (var tracker = new SimpleTracker("UA-XXXXXXXX-X", "diagram-app.example"))
				{
					await tracker.TrackPageViewAsync(view, view);
				}
			}
			catch
			{
			}
		}
	}
}
