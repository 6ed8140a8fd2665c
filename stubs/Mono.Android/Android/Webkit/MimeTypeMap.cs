// Stand-in for Android's android.webkit.MimeTypeMap (Mono.Android's Android.Webkit.MimeTypeMap): the callers name the
// namespace Android.Webkit only, so this class holds no members.
namespace Android.Webkit
{
    public class MimeTypeMap : Java.Lang.Object
    {
    }
}
