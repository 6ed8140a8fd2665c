// Stand-in for Android's android.media.MediaScannerConnection (Mono.Android's Android.Media.MediaScannerConnection):
// the callers name the namespace Android.Media only, so this class holds no members.
namespace Android.Media
{
    public class MediaScannerConnection : Java.Lang.Object
    {
    }
}
