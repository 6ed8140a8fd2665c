/*
 * Navigates to the target described by a Hyperlink.
 */
namespace Belrelio.Drawing
{
    public interface IHyperlinkExecutor
    {
        void Navigate(Hyperlink hyperlink);
    }
}
