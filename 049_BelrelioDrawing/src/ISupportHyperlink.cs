/*
 * Element with a hyperlink and an associated hyperlink element, both settable.
 */
namespace Belrelio.Drawing;

public interface ISupportHyperlink
{
    Hyperlink Hyperlink { get; set; }
    IDrawingElement HyperlinkElement { get; set; }
}
