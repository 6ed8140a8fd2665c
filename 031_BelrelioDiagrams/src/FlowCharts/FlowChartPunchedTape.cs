/*
 * Draws a tape strip whose top and bottom edges are the same wave, with the top copy shifted up by
 * Size.Y - d. Displacement, a quarter of the smaller side, is the wave depth. It also sets the top
 * and bottom margins and the heights of both ports.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Punched tape.
/// </summary>
[StoredClass("FlowCharts.PunchedTape")]
public class FlowChartPunchedTape : TextBlockBase
{
    /// <summary>
    /// Vertical displacement of middle point of wave
    /// </summary>
    protected double Displacement => Math.Min(Size.Y / 4, Size.X / 4);

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    public override Margins DefaultTextMargins => new(4, 4, Displacement, Displacement);

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        var d = Displacement;

        // Size 100 by 60 gives d = 15. The sides run from y 7.5 to y 52.5, the bottom controls are
        // (25, 67.5) and (75, 37.5), and the top controls are (75, -7.5) and (25, 22.5).
        var geometry = new DrawingPathGeometry(new Vector2D(0, d / 2));
        geometry.AddLine(new Vector2D(0, d / 2 + Size.Y - d));
        geometry.AddQuadraticBezier(
                new Vector2D(Size.X / 4, d / 2 + Size.Y),
                new Vector2D(Size.X / 2, d / 2 + Size.Y - d));
        geometry.AddQuadraticBezier(
                new Vector2D(Size.X / 2 + Size.X / 4, d / 2 + Size.Y - d - d),
                new Vector2D(Size.X, d / 2 + Size.Y - d));

        geometry.AddLine(new Vector2D(Size.X, d / 2));
        geometry.AddQuadraticBezier(
                new Vector2D(Size.X - Size.X / 4, d / 2 - d),
                new Vector2D(Size.X / 2, d / 2));
        geometry.AddQuadraticBezier(
                new Vector2D(Size.X / 4, d / 2 + d),
                new Vector2D(0, d / 2));

        this.DrawGeometry(context, geometry);
    }

    #region Connection Ports
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void RegisterPorts()
    {
        base.RegisterPorts();

        // Each port sits on the middle end point of its wave, at y Size.Y - d / 2 and at y d / 2.
        RegisterPort(bottomPortName, () => new Vector2D(Size.X / 2, Size.Y - Displacement / 2), 90);
        RegisterPort(topPortName, () => new Vector2D(Size.X / 2, Displacement / 2), 270);
    }
    #endregion
}
