// Stand-in for Silverlight's System.Windows.Browser.HttpUtility: URL encoding of query values.
using System.Net;

namespace System.Windows.Browser
{
    public static class HttpUtility
    {
        public static string UrlEncode(string value)
        {
            return WebUtility.UrlEncode(value);
        }

        public static string UrlDecode(string value)
        {
            return WebUtility.UrlDecode(value);
        }
    }
}
