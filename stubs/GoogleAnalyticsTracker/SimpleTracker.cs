// Stand-in for GoogleAnalyticsTracker.Simple.SimpleTracker: a page-view tracker for one tracking account and
// domain. Nothing is sent; each call completes at once with a successful result.
using System;
using System.Threading.Tasks;
using GoogleAnalyticsTracker.Core;

namespace GoogleAnalyticsTracker.Simple
{
    public class SimpleTracker : IDisposable
    {
        public SimpleTracker(string trackingAccount, string trackingDomain)
        {
            TrackingAccount = trackingAccount;
            TrackingDomain = trackingDomain;
        }

        public string TrackingAccount { get; private set; }

        public string TrackingDomain { get; private set; }

        public Task<TrackingResult> TrackPageViewAsync(string pageTitle, string pageUrl)
        {
            return Task.FromResult(new TrackingResult { Success = true });
        }

        public void Dispose()
        {
        }
    }
}
