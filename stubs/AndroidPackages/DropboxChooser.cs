// Stand-in for the Dropbox chooser binding (namespace Dropins.Chooser.Android): reads back what a chooser result
// intent carries (its data URI as the link). Nothing is fetched or launched here.
using Android.Content;

namespace Dropins.Chooser.Android
{
    public class DBChooser
    {
        public class Result
        {
            public Result(Intent intent)
            {
                Link = intent == null ? null : intent.Data;
            }

            public global::Android.Net.Uri Link { get; private set; }
        }
    }
}
