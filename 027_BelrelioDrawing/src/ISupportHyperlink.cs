/*
 * Settable ElementHyperlink for elements that can carry a hyperlink.
 */
namespace Belrelio.Drawing
{
    public interface ISupportHyperlink
    {
        ElementHyperlink Hyperlink { get; set; }
    }
}
