/*
 * Draws a quadrilateral whose top edge rises from y = Displacement at the left to the top-right
 * corner. Displacement is a fifth of the height and also sets the top margin and the top port.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Manual input.
/// </summary>
[StoredClass("FlowCharts.ManualInput")]
public class FlowChartManualInput : TextBlockBase
{
    /// <summary>
    /// Displacement of oblique side from corner
    /// </summary>
    protected double Displacement => Size.Y * 0.2;

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    public override Margins DefaultTextMargins => new(4, 4, Displacement, 4);

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        Vector2D[] points =
        [
            new Vector2D(0, Displacement),
            new Vector2D(Size.X, 0),
            new Vector2D(Size.X, Size.Y),
            new Vector2D(0, Size.Y)
        ];

        this.DrawPolygon(context, points);
    }

    #region Connection Ports
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void RegisterPorts()
    {
        base.RegisterPorts();

        // The top edge runs from (0, d) to (Size.X, 0), so its midpoint is (Size.X / 2, d / 2). A
        // height of 50 gives d = 10 and a port at y 5.
        RegisterPort(topPortName, () => new Vector2D(Size.X / 2, Displacement / 2), 270);
    }
    #endregion
}
