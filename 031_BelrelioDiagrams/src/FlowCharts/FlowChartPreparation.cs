/*
 * Draws a hexagon whose side vertices sit at mid height and whose top and bottom edges are inset
 * by Displacement, a fifth of the width. The same value sets the side margins.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Preparation.
/// </summary>
[StoredClass("FlowCharts.Preparation")]
public class FlowChartPreparation : TextBlockBase
{
    /// <summary>
    /// Displacement of oblique side from corner
    /// </summary>
    protected double Displacement => Size.X * 0.2;

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    public override Margins DefaultTextMargins => new(Displacement, Displacement, 4, 4);

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        // A width of 100 gives d = 20, so the top and bottom edges run from x 20 to x 80.
        Vector2D[] points =
        [
            new(0, Size.Y / 2),
            new(Displacement, 0),
            new(Size.X - Displacement, 0),
            new(Size.X, Size.Y / 2),
            new(Size.X - Displacement, Size.Y),
            new(Displacement, Size.Y),
        ];

        this.DrawPolygon(context, points);
    }
}
