/*
 * Satisfies the analytics interface with methods that do nothing, so callers can report events,
 * purchases and views when no tracking is wanted.
 */
namespace Belrelio.Drawing
{
    public class EmptyAnalyticsService : IAnalyticsService
    {
        public void BuyEvent(string transactionId, double revenue, string currency)
        {
        }

        public void TrackEvent(string category, string action, string label, int value)
        {
        }

        public void TrackView(string view)
        {
        }
    }
}
