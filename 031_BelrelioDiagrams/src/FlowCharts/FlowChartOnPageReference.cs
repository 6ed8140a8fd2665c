/*
 * Draws a circle of Radius centred in Size as a single path built from arcs.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// On page reference.
/// </summary>
[StoredClass("FlowCharts.OnPageReference")]
public class FlowChartOnPageReference : SquareTextBlockBase
{
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        Vector2D d = Size / 2;
        Vector2D radius = new(Radius, Radius);

        double cx = d.X;
        double cy = d.Y;
        double r = Radius;

        // The path starts at the top point, arcs to the bottom point and then arcs back to the
        // top, with one arc for each half.
        var geometry = new DrawingPathGeometry(new Vector2D(cx, cy - r));
        geometry.AddArc(radius, 180, 1, 0, new Vector2D(cx, cy + r));
        geometry.AddArc(radius, 180, 1, 0, new Vector2D(cx, cy - r));

        this.DrawGeometry(context, geometry);
    }
}
