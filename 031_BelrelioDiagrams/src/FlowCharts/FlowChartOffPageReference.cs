/*
 * Draws a pentagon whose sides go down to 80% of the height and then narrow to a point at the
 * bottom centre.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Off page reference.
/// </summary>
[StoredClass("FlowCharts.OffPageReference")]
public class FlowChartOffPageReference : TextBlockBase
{
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    public override Margins DefaultTextMargins => new(4, 4, 4, Size.Y * 0.2);

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        // The bottom margin equals the 20% taken by the point. A height of 50 puts the side ends
        // at y 40 and the margin at 10.
        Vector2D[] points =
        [
            new(0, 0),
            new(Size.X, 0),
            new(Size.X, Size.Y * 0.8),

            new(Size.X / 2, Size.Y),
            new(0, Size.Y * 0.8)
        ];

        this.DrawPolygon(context, points);
    }
}
