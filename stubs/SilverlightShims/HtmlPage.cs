// Stand-in for Silverlight's System.Windows.Browser.HtmlPage: the hosting web page. A WPF program has no
// hosting page, so IsEnabled is false.
namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        static readonly HtmlDocument document = new HtmlDocument();

        public static bool IsEnabled
        {
            get { return false; }
        }

        public static HtmlDocument Document
        {
            get { return document; }
        }
    }
}
