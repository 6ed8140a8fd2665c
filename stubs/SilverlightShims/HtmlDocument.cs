// Stand-in for Silverlight's System.Windows.Browser.HtmlDocument: the hosting page's document. With no
// hosting page, a property set on it is only kept here.
using System.Collections.Generic;

namespace System.Windows.Browser
{
    public class HtmlDocument
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public void SetProperty(string name, object value)
        {
            properties[name] = value;
        }
    }
}
