using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Start or end of a loop.
/// </summary>
[StoredClass("FlowCharts.LoopLimit")]
public class FlowChartLoopLimit : TextBlockBase
{
    /// <summary>
    /// Displacement of oblique side from corner
    /// </summary>
    protected double Displacement => MathUtilities.Min(20, Size.X * 0.2, Size.Y * 0.2);

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    public override Margins DefaultTextMargins => new(10, 10, 10, 4);

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        // Only the top corners are cut; the depth is at most 20 and at most 20% of either side, so
        // the cuts never overlap.
        Vector2D[] points =
        [
            new Vector2D(0, Displacement),
            new Vector2D(Displacement, 0),


            new Vector2D(Size.X - Displacement, 0),
            new Vector2D(Size.X, Displacement),


            new Vector2D(Size.X, Size.Y),
            new Vector2D(0, Size.Y)
        ];

        this.DrawPolygon(context, points);
    }
}
