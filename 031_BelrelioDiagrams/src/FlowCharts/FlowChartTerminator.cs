/*
 * Draws a shape with straight top and bottom edges inset by Displacement, joined at each end by
 * cubic curves. Displacement is the smaller of half the height and a third of the width, and the
 * side margins are 0.8 of it.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Terminator.
/// </summary>
[StoredClass("FlowCharts.Terminator")]
public class FlowChartTerminator : TextBlockBase
{
    /// <summary>
    /// Horizontal displacement of arc sides from corners of the shape.
    /// </summary>
    protected double Displacement => Math.Min(Size.Y / 2, Size.X / 3);

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    public override Margins DefaultTextMargins => new(Displacement * 0.8, Displacement * 0.8, 4, 4);

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        var d = Displacement;

        var geometry = new DrawingPathGeometry(new Vector2D(d, 0));
        geometry.AddLine(new Vector2D(Size.X - d, 0));
        // Both controls sit 1.3 d past the edge end, so the curve is widest at its middle, at x =
        // Size.X - d + 0.75 * 1.3 d = Size.X - 0.025 d, just inside the edge.
        geometry.AddCubicBezier(
                new Vector2D(Size.X - d + d * 1.3, 0),
                new Vector2D(Size.X - d + d * 1.3, Size.Y),
                new Vector2D(Size.X - d, Size.Y));
        geometry.AddLine(new Vector2D(d, Size.Y));
        geometry.AddCubicBezier(
                new Vector2D(d - d * 1.3, Size.Y),
                new Vector2D(d - d * 1.3, 0),
                new Vector2D(d, 0));

        this.DrawGeometry(context, geometry);
    }
}
