/*
 * Sets up new line elements with the Normal style, taking both endpoints from a drag or making a
 * default segment on a drop.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[Initializer(typeof(LineElementBase))]
public class LineElementBaseInitializer : Initializer<LineElementBase>
{
    public override void InitProperties(LineElementBase element)
    {
        element.StyleName = "Normal";
    }

    public override void InitPosition(LineElementBase element, Vector2D startPoint, Vector2D endPoint)
    {
        element.StartPoint = startPoint;
        element.EndPoint = endPoint;
    }

    public override void Drop(LineElementBase element, Vector2D point)
    {
        // A drop at (100, 50) gives a horizontal line from (20, 50) to (180, 50), which is 160
        // units long and centred on the point.
        InitPosition(element, point - new Vector2D(80, 0), point + new Vector2D(80, 0));
    }
}
