// Stand-in for the Google Analytics v3 binding (namespace Google.Analytics.Tracking): builds the hit maps the callers
// send and sends nothing anywhere.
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

        public void Send(IDictionary<string, string> parameters)
        {
        }
    }

    public class MapBuilder : Java.Lang.Object
    {
        readonly Dictionary<string, string> map = new Dictionary<string, string>();

        MapBuilder Put(string key, object value)
        {
            if (value != null)
                map[key] = value.ToString();
            return this;
        }

        public IDictionary<string, string> Build()
        {
            return new Dictionary<string, string>(map);
        }

        public static MapBuilder CreateEvent(string category, string action, string label, Java.Lang.Long value)
        {
            return new MapBuilder().Put("&t", "event").Put("&ec", category).Put("&ea", action).Put("&el", label).Put("&ev", value);
        }

        public static MapBuilder CreateException(string exceptionDescription, Java.Lang.Boolean fatal)
        {
            return new MapBuilder().Put("&t", "exception").Put("&exd", exceptionDescription).Put("&exf", fatal);
        }

        public static MapBuilder CreateTransaction(string transactionId, string affiliation, Java.Lang.Double revenue, Java.Lang.Double tax, Java.Lang.Double shipping, string currencyCode)
        {
            return new MapBuilder().Put("&t", "transaction").Put("&ti", transactionId).Put("&ta", affiliation)
                .Put("&tr", revenue).Put("&tt", tax).Put("&ts", shipping).Put("&cu", currencyCode);
        }
    }
}
