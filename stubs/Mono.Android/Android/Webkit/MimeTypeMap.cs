// Stand-in for Android's android.webkit.MimeTypeMap (Mono.Android's Android.Webkit.MimeTypeMap): MIME types of the
// picture files that the apps take in. (The callers name the namespace Android.Webkit only.)
namespace Android.Webkit
{
    public class MimeTypeMap : Java.Lang.Object
    {
        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        public string GetMimeTypeFromExtension(string extension)
        {
            switch (extension)
            {
                case "png": return "image/png";
                case "jpg": return "image/jpeg";
                case "svg": return "image/svg+xml";
            }
            return null;
        }
    }
}
