// Stand-in for Java's java.net.URLEncoder (Mono.Android's Java.Net.URLEncoder): form encoding of text. (The callers
// name the namespace Java.Net only.)
using System.Net;

namespace Java.Net
{
    public class URLEncoder : Java.Lang.Object
    {
        public static string Encode(string s, string enc)
        {
            return WebUtility.UrlEncode(s);
        }
    }
}
