/*
 * Draws a trapezoid with the full width along the top and the bottom edge inset on each side by
 * Displacement, a fifth of the width. The same value sets the left and right margins and places
 * the side ports on the slanted edges.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Manual operation.
/// </summary>
[StoredClass("FlowCharts.ManualOperation")]
public class FlowChartManualOperation : TextBlockBase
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
        Vector2D[] points =
        [
           new Vector2D(0, 0),
           new Vector2D(Size.X, 0),
           new Vector2D(Size.X - Displacement, Size.Y),
           new Vector2D(Displacement, Size.Y)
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
        // Each slanted side moves d across over the full height, so at half height it is d / 2 in.
        // A width of 100 gives ports at x 10 and 90.
        RegisterPort(leftPortName, () => new Vector2D(Displacement / 2, Size.Y / 2), 180);
        RegisterPort(rightPortName, () => new Vector2D(Size.X - Displacement / 2, Size.Y / 2), 0);
    }
    #endregion

}
