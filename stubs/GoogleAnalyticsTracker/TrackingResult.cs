// Stand-in for GoogleAnalyticsTracker.Core.TrackingResult: the outcome of one tracking call.
namespace GoogleAnalyticsTracker.Core
{
    public class TrackingResult
    {
        public bool Success { get; set; }
    }
}
