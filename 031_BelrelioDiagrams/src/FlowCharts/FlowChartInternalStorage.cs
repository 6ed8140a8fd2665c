/*
 * Draws a rectangle crossed by one vertical line and one horizontal line, set in from the left and
 * top by Displacement, which is a fifth of the shorter side. The text margins clear those lines by
 * 4.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Internal storage.
/// </summary>
[StoredClass("FlowCharts.InternalStorage")]
public class FlowChartInternalStorage : TextBlockBase
{
    /// <summary>
    /// Displacement of lines from sides
    /// </summary>
    protected double Displacement => Math.Min(Size.X, Size.Y) * 0.2;

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    public override Margins DefaultTextMargins
    {
        get
        {
            return new Margins(Displacement + 4, 4, Displacement + 4, 4);
        }
    }

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        this.DrawRectangle(context, Vector2D.Empty, Size, 0);
        // For 100 by 50, d is 10: the lines lie at x 10 and y 10, and the left and top margins are
        // 14.
        this.DrawLine(context, new(Displacement, 0), new(Displacement, Size.Y));
        this.DrawLine(context, new(0, Displacement), new(Size.X, Displacement));
    }
}
