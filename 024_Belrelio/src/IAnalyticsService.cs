namespace Belrelio
{
	/// <summary>
	/// Records usage events and views; the front end registers its implementation in the container.
	/// </summary>
	public interface IAnalyticsService
	{
		void BuyEvent(string transactionId, double revenue, string currency);

		void TrackEvent(string category, string action, string label, int value);

		void TrackView(string view);
	}
}
