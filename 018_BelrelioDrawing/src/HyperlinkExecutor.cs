/*
 * Opens a hyperlink's URL by passing it to Process.Start, but only when the text forms an http or
 * https URI. Empty links, text that fails to parse and other schemes do nothing.
 */
using System;
using System.Diagnostics;

namespace Belrelio.Drawing
{
    public class HyperlinkExecutor : IHyperlinkExecutor
    {
        Uri ConvertUrl(string url)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(url))
                {
                    var uri = new UriBuilder(url).Uri;
                    if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                    {
                        return uri;
                    }
                }
            }
            catch { }
            return null;
        }

        public void Navigate(Hyperlink hyperlink)
        {
            if (hyperlink != null && !hyperlink.IsEmpty)
            {
                var uri = ConvertUrl(hyperlink.Url);
                if (uri != null)
                {
                    // The absolute URI is passed to Process.Start as the file name to start.
                    Process.Start(new ProcessStartInfo(uri.AbsoluteUri));
                }
            }
        }
    }
}
