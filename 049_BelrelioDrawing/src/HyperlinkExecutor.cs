/*
 * Opens an element's hyperlink by turning its Url into a Uri and clicking a HyperlinkButton from
 * code, so the button's own navigation does the work. Navigate is virtual, so subclasses can
 * replace this.
 */
using System;
using System.Windows.Controls;
namespace Belrelio.Drawing
{
    public class HyperlinkExecutor : IHyperlinkExecutor
    {
        public virtual void Navigate(ElementHyperlink hyperlink)
        {
            ExecuteUrl(hyperlink);
        }
        /// <summary>
        /// Null or empty text, or any text that makes UriBuilder throw, gives null, and then
        /// ExecuteUrl does nothing.
        /// </summary>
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
                return null;
            }
        }
        protected void ExecuteUrl(ElementHyperlink hyperlink)
        {
            Uri uri = ConvertUrl(hyperlink.Url);
            if (uri != null)
            {
                NavigationButton button = new NavigationButton();
                button.NavigateUri = uri;
                // The Blank target maps to "_blank" and every other target to an empty name.
                button.TargetName = hyperlink.Target == HyperlinkTarget.Blank ? "_blank" : "";
                button.PerformClick();
            }
        }
        private class NavigationButton : HyperlinkButton
        {
            /// <summary>
            /// Exposes the protected OnClick, so the button's navigation can be started without a
            /// user click.
            /// </summary>
            public void PerformClick()
            {
                OnClick();
            }
        }
    }
}
