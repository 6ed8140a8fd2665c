/*
 * Draws a diamond that touches the midpoints of the sides, split by a horizontal line.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Sort.
/// </summary>
[StoredClass("FlowCharts.Sort")]
public class FlowChartSort : TextBlockBase
{
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        // The last two points go back to the left vertex and then across to the right one, so the
        // same polygon also draws the middle line.
        Vector2D[] points =
        [
            new(0, Size.Y / 2),
            new(Size.X / 2, 0),
            new(Size.X, Size.Y / 2),
            new(Size.X / 2, Size.Y),
            new(0, Size.Y / 2),
            new(Size.X, Size.Y / 2)
        ];

        this.DrawPolygon(context, points);
    }
}
