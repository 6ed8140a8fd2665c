// Stand-in for Android's android.content.ContentResolver (Mono.Android's Android.Content.ContentResolver): opens what
// a file: Uri names on the host's file system. Other schemes have no provider here.
using System.IO;

namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
        public const string SchemeFile = "file";
        internal static readonly ContentResolver Instance = new ContentResolver();

        public Stream OpenInputStream(Android.Net.Uri uri)
        {
            if (uri.Scheme != null && uri.Scheme != SchemeFile)
                throw new FileNotFoundException("No content provider for " + uri);
            return File.OpenRead(uri.Path);
        }
    }
}
