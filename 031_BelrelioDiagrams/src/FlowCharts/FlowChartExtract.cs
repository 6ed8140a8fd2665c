/*
 * Draws a triangle with its apex at the top centre and its base along the bottom edge, and adds a
 * port on each slanted side.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Extract.
/// </summary>
[StoredClass("FlowCharts.Extract")]
public class FlowChartExtract : TextBlockBase
{
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        Vector2D[] points = new Vector2D[]
        {
            new(0, Size.Y),
            new(Size.X, Size.Y),
            new(Size.X / 2, 0)
        };

        this.DrawPolygon(context, points);
    }

    #region Connection Ports
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void RegisterPorts()
    {
        base.RegisterPorts();

        // Each side runs from a bottom corner to (Size.X / 2, 0), so at half height it is a
        // quarter of the width in from its corner.
        RegisterPort(leftPortName, () => new Vector2D(Size.X / 4, Size.Y / 2), 180);
        RegisterPort(rightPortName, () => new Vector2D(3 * Size.X / 4, Size.Y / 2), 0);
    }
    #endregion
}
