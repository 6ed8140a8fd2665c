/*
 * Draws a circle of Radius centred in Size, with a horizontal and a vertical diameter across it.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Or.
/// </summary>
[StoredClass("FlowCharts.Or")]
public class FlowChartOr : SquareTextBlockBase
{
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        var centerX = Size.X / 2;
        var centerY = Size.Y / 2;

        // The box starts Radius up and left of the centre and is 2 * Radius across, so the circle
        // fits it exactly.
        this.DrawEllipse(context, new(centerX - Radius, centerY - Radius), new(Radius * 2, Radius * 2));
        this.DrawLine(context, new(centerX - Radius, centerY), new(centerX + Radius, centerY));
        this.DrawLine(context, new(centerX, centerY - Radius), new(centerX, centerY + Radius));
    }
}
