// Stand-in for Android's android.media.MediaScannerConnection (Mono.Android's Android.Media.MediaScannerConnection):
// there is no media index here, so a scan request has nothing to do. (The callers name the namespace Android.Media
// only.)
using Android.Content;

namespace Android.Media
{
    public class MediaScannerConnection : Java.Lang.Object
    {
        public static void ScanFile(Context context, string[] paths, string[] mimeTypes, Java.Lang.Object callback)
        {
        }
    }
}
