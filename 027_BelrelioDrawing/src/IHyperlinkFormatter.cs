/*
 * For an element, returns its hyperlink text and target, whether it belongs in the map, and one
 * string for each mouse event: click, down, up, over, move and out.
 */
namespace Belrelio.Drawing
{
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
}
