// Stand-in for Java's java.net.URLEncoder (Mono.Android's Java.Net.URLEncoder): the callers name the namespace
// Java.Net only, so this class holds no members.
namespace Java.Net
{
    public class URLEncoder : Java.Lang.Object
    {
    }
}
