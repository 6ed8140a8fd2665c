/*
 * Gives new rectangles the Normal style and places them from a drag or a drop.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[Initializer(typeof(RectangleBase))]
public class RectangleBaseInitializer : Initializer<RectangleBase>
{
    public override void InitProperties(RectangleBase element)
    {
        element.StyleName = "Normal";
    }

    public override void InitPosition(RectangleBase element, Vector2D startPoint, Vector2D endPoint)
    {
        // Dragging from (100,100) to (40,60) gives a delta of (-60,-40), which passes through
        // GetPositiveRectangle before Location and Size are set.
        var rect = new Rectangle2D(startPoint, endPoint - startPoint).GetPositiveRectangle();
        element.Location = rect.Location;
        element.Size = rect.Size;
    }

    public override void Drop(RectangleBase element, Vector2D point)
    {
        element.Location = point;
        // The drop point becomes the top-left corner, and the existing size is scaled, so 40x20
        // becomes 100x50.
        element.Size *= 2.5;
    }
}
