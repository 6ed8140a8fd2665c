/*
 * Draws a circle of Radius centred in Size, with two diagonal lines crossing at its centre.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Summing junction.
/// </summary>
[StoredClass("FlowCharts.SummingJunction")]
public class FlowChartSummingJunction : SquareTextBlockBase
{
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        var centerX = Size.X / 2;
        var centerY = Size.Y / 2;
        var r = Radius;
        // Setting h = r / √2 puts each line end on the circle at 45 degrees. A radius of 20 gives
        // h about 14.14.
        var h = r / Math.Sqrt(2);

        this.DrawEllipse(context, new(centerX - r, centerY - r), new(r * 2, r * 2));
        this.DrawLine(context, new(centerX - h, centerY - h), new(centerX + h, centerY + h));
        this.DrawLine(context, new(centerX - h, centerY + h), new(centerX + h, centerY - h));
    }
}
