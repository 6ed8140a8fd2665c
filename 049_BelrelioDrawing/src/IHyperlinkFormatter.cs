/*
 * Produces hyperlink strings for an element: the link, its target, whether it belongs in a map,
 * and text for click and mouse event handlers.
 */
namespace Belrelio.Drawing;

public interface IHyperlinkFormatter
{
    string FormatHyperlink(IDrawingElement element);
    string GetHyperlinkTarget(IDrawingElement element);
    bool IncludeInMap(IDrawingElement element);
    string OnClick(IDrawingElement element);
    string OnMouseDown(IDrawingElement element);
    string OnMouseUp(IDrawingElement element);
    string OnMouseOver(IDrawingElement element);
    string OnMouseMove(IDrawingElement element);
    string OnMouseOut(IDrawingElement element);
}
