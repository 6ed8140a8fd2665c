/*
 * Draws a downward-pointing triangle with its top edge along the top and its apex at the bottom
 * centre, and adds a port on each slanted side.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Merge.
/// </summary>
[StoredClass("FlowCharts.Merge")]
public class FlowChartMerge : TextBlockBase
{
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        Vector2D[] points =
        [
            new(0, 0),
            new(Size.X, 0),
            new(Size.X / 2, Size.Y)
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

        // At half height each side is a quarter of the width in from its top corner, so these
        // points lie on the edges.
        RegisterPort(leftPortName, () => new Vector2D(Size.X / 4, Size.Y / 2), 180);
        RegisterPort(rightPortName, () => new Vector2D(3 * Size.X / 4, Size.Y / 2), 0);
    }
    #endregion
}
