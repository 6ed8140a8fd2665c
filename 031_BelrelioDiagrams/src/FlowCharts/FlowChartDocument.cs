/*
 * Draws a document symbol as one path whose lower edge is a single wave, rebuilt from the current
 * Size on every draw. Displacement, a quarter of the smaller side, sets the wave depth and also
 * feeds the bottom text margin and the bottom port, so all three follow resizing together.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Document
/// </summary>
[StoredClass("FlowCharts.Document")]
public class FlowChartDocument : TextBlockBase
{
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    public override Margins DefaultTextMargins
    {
        get
        {
            // The fourth margin is the bottom one, which reserves the wave's depth below the text.
            return new Margins(4, 4, 4, Displacement);
        }
    }

    /// <summary>
    /// Vertical displacement of document sides
    /// </summary>
    protected double Displacement => Math.Min(Size.Y / 4, Size.X / 4);

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        double d = Displacement;
        // For Size 100 by 60, d is 15, so the sides end at y 52.5 and the two controls sit at (25,
        // 67.5) and (75, 37.5).
        Vector2D[] points =
        [
            new(0, 0),
            new(0, Size.Y - d / 2),
            new(Size.X / 4, Size.Y - d / 2 + d),

            new(Size.X / 2, Size.Y - d / 2),
            new(Size.X / 2 + Size.X / 4, Size.Y - d / 2 - d),
            new(Size.X, Size.Y - d / 2),

            new(Size.X, 0)
        ];

        var geometry = new DrawingPathGeometry(points[0]);
        geometry.AddLine(points[1]);
        geometry.AddQuadraticBezier(points[2], points[3]);
        geometry.AddQuadraticBezier(points[4], points[5]);
        geometry.AddLine(points[6]);

        this.DrawGeometry(context, geometry);
    }

    #region Connection Ports
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void RegisterPorts()
    {
        base.RegisterPorts();

        RegisterPort(bottomPortName, () => new Vector2D(Size.X / 2, Size.Y - Displacement / 2), 90);
    }
    #endregion
}
