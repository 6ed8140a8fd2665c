/*
 * Draws three stacked sheets inside Size: two back rims, offset up and to the right, and then a
 * front document with a wavy bottom. Each sheet measures Size minus 2 * Clearance in both
 * directions. Displacement comes from the full Size rather than the sheet size, and it sets the
 * wave depth, the bottom margin and the port height.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Multi document.
/// </summary>
[StoredClass("FlowCharts.MultiDocument")]
public class FlowChartMultiDocument : TextBlockBase
{
    /// <summary>
    /// Vertical displacement of document sides
    /// </summary>
    protected double Displacement => Math.Min(Size.Y / 4, Size.X / 4);

    /// <summary>
    /// Clearance size between backline documents.
    /// </summary>
    protected double Clearance => 4;

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    public override Margins DefaultTextMargins => new(4, 4, 4 + 2 * Clearance, Displacement);

    /// <summary>
    /// Drawing of document polygon.
    /// </summary>
    /// <param name="context">Drawing context.</param>
    /// <param name="start">Frontend document drawing start.</param>
    /// <param name="size">Frontend document size.</param>
    public void DrawDocumentGeometry(IDrawingContext context, Vector2D start, Vector2D size)
    {
        var d = Displacement;
        var w = size.X;
        var h = size.Y;

        // This is the single-document wave, placed relative to start. With Size 100 by 80 the
        // front sheet is 92 by 72 at (0, 8), d is 20, and the wave's lowest point lands at y 80.
        Vector2D[] points =
        [
            new(w * 0, 0),
            new(w * 0, h - d / 2),
            new(w * 1 / 4, h + d / 2),


            new(w * 2 / 4, h - d / 2),
            new(w * 3 / 4, h - 3 * d / 2),
            new(w * 4 / 4, h - d / 2),

            new(w * 4 / 4, 0)
        ];

        for (int i = 0; i < points.Length; i++)
            points[i] += start;

        var geometry = new DrawingPathGeometry(points[0]);
        geometry.AddLine(points[1]);
        geometry.AddQuadraticBezier(points[2], points[3]);
        geometry.AddQuadraticBezier(points[4], points[5]);
        // The polyline returns to points[0], closing the outline along the top edge.
        geometry.AddPolyLine(points[6], points[0]);

        this.DrawGeometry(context, geometry);
    }

    /// <summary>
    /// Backline documents.
    /// </summary>
    /// <param name="context">Drawing context.</param>
    /// <param name="start">Frontend document drawing start.</param>
    /// <param name="size">Frontend document size.</param>
    public void DrawBackDocumentGeometry(IDrawingContext context, Vector2D start, Vector2D size)
    {
        var c = Clearance;
        var d = Displacement;
        var w = size.X;
        var h = size.Y;

        // After this shift the six points trace only the top and right rims of a w by h sheet at
        // start, stopping where the next sheet covers it. For a start of (2c, 0) the inner corner
        // is (w + c, c), the top-right corner of the sheet at (c, c).
        start += new Vector2D(-c, c);

        Vector2D[] points =
        [
            new(c,  0),
            new(c, -c),
            new(c + w,  -c),
            new(c + w,  -c + h - d / 2),
            new(w,  -c + h - d / 2),
            new(w,  0),
        ];

        for (int i = 0; i < points.Length; i++)
            points[i] += start;

        this.DrawPolygon(context, points);
    }

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        var c = Clearance;
        var innerSize = new Vector2D(Size.X - 2 * c, Size.Y - 2 * c);

        // The rearmost sheet is drawn first and the front one last, so each later sheet is painted
        // over the earlier ones.
        DrawBackDocumentGeometry(context, new Vector2D(2 * c, 0), innerSize);
        DrawBackDocumentGeometry(context, new Vector2D(c, c), innerSize);
        DrawDocumentGeometry(context, new Vector2D(0, 2 * c), innerSize);
    }


    #region Connection Ports
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void RegisterPorts()
    {
        base.RegisterPorts();

        // The height matches the front wave's middle point, because 2c + (Size.Y - 2c) - d / 2 =
        // Size.Y - d / 2.
        RegisterPort(bottomPortName, () => new Vector2D(Size.X / 2, Size.Y - Displacement / 2), 90);
    }
    #endregion
}
