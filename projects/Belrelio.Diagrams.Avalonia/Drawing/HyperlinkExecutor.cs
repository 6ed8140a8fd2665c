using System;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Opens a shape's hyperlink with the system's launcher; an empty or malformed URL does nothing.
    /// </summary>
    public class HyperlinkExecutor : IHyperlinkExecutor
    {
        public virtual void Navigate(Hyperlink hyperlink)
        {
            Uri uri = ConvertUrl(hyperlink?.Url);
            // Only the classic desktop lifetime has a main window. Elsewhere no link is opened.
            var window = (Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow;
            if (uri != null && window != null)
                window.Launcher.LaunchUriAsync(uri);
        }

        protected Uri ConvertUrl(string url)
        {
            try
            {
                if (!string.IsNullOrEmpty(url))
                    return new UriBuilder(url).Uri;
                return null;
            }
            catch
            {
                // A string UriBuilder cannot parse is treated like an empty one.
                return null;
            }
        }
    }
}
