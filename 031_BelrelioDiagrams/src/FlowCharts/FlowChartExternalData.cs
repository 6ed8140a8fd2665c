/*
 * Draws an external-data outline with straight top and bottom edges running from the right corners
 * to x = Displacement, joined by an arc on each side. Displacement is a ninth of the width. It
 * also sets the left and right text margins and how far the right port sits in from the edge.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// External data.
/// </summary>
[StoredClass("FlowCharts.ExternalData")]
public class FlowChartExternalData : TextBlockBase
{
    /// <summary>
    /// Vertical displacement of shape sides
    /// </summary>
    protected double Displacement => Size.X / 9;

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    public override Margins DefaultTextMargins => new(Displacement, Displacement + 4, 4, 4);

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        double d = Displacement;
        double width = Size.X;
        double height = Size.Y;

        Vector2D[] points = new Vector2D[]
        {
            new(width, 0),
            new(d, 0),
            new(d, height),
            new(width, height)
        };

        // Both arcs receive this same vector, and each one joins two points a full height apart at
        // the same x.
        Vector2D ellipseCenter = new(Displacement, Size.Y / 2);

        var geometry = new DrawingPathGeometry(points[0]);
        geometry.AddLine(points[1]);
        geometry.AddArc(ellipseCenter, 180, 1, 0, points[2]);
        geometry.AddLine(points[3]);
        geometry.AddArc(ellipseCenter, 180, 1, 1, points[0]);

        this.DrawGeometry(context, geometry);
    }

    #region Connection Ports
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void RegisterPorts()
    {
        base.RegisterPorts();

        // A width of 90 gives d = 10, so the port sits at x 80.
        RegisterPort(rightPortName, () => new Vector2D(Size.X - Displacement, Size.Y / 2), 0);
    }
    #endregion
}
