// Stand-in for the Google Analytics v3 binding (namespace Google.Analytics.Tracking): the tracker and the hit builder
// that the callers use; nothing is recorded or sent anywhere.
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Google.Analytics.Tracking
{
    public class EasyTracker : Java.Lang.Object
    {
        static readonly EasyTracker instance = new EasyTracker();

        public static EasyTracker GetInstance(Context context)
        {
            return instance;
        }

        public void ActivityStart(Activity activity)
        {
        }

        public void ActivityStop(Activity activity)
        {
        }

        /// <summary>
        /// Drops the hit; the real tracker queues it for sending.
        /// </summary>
        public void Send(IDictionary<string, string> parameters)
        {
        }
    }

    public class MapBuilder : Java.Lang.Object
    {
        /// <summary>
        /// Always empty here, unlike the real builder, whose map holds the hit's fields.
        /// </summary>
        public IDictionary<string, string> Build()
        {
            return new Dictionary<string, string>();
        }

        public static MapBuilder CreateEvent(string category, string action, string label, Java.Lang.Long value)
        {
            return new MapBuilder();
        }

        public static MapBuilder CreateException(string exceptionDescription, Java.Lang.Boolean fatal)
        {
            return new MapBuilder();
        }

        public static MapBuilder CreateTransaction(string transactionId, string affiliation, Java.Lang.Double revenue, Java.Lang.Double tax, Java.Lang.Double shipping, string currencyCode)
        {
            return new MapBuilder();
        }
    }
}
