/*
 * Draws a circle of Radius centred in Size with a tail, all as one path. The path arcs from the
 * bottom point to a point Displacement, a quarter of the radius, above the bottom, and two
 * straight lines then form the tail.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Sequential access storage.
/// </summary>
[StoredClass("FlowCharts.SequentialAccessStorage")]
public class FlowChartSequentialAccessStorage : SquareTextBlockBase
{
    /// <summary>
    /// Displacement of circle inner circle edge from right corner.
    /// </summary>
    protected double Displacement => Radius / 4;

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        double displ = Displacement;
        double radius = Radius;
        double width = Size.X;
        double height = Size.Y;

        double xc = width / 2;
        double yc = height / 2;

        // x is the horizontal distance from the centre to the circle at that height. A radius of
        // 40 gives displ 10 and x = sqrt(1600 - 900), about 26.46, so angle is about 2π - 0.72,
        // roughly 5.56.
        double x = Math.Sqrt(radius * radius - (radius - displ) * (radius - displ));
        double angle = 2 * Math.PI - Math.Atan2(x, radius - displ);

        Vector2D[] points = new Vector2D[]
        {
            new(xc, yc + radius),
            new(xc + x, yc + radius - displ),
            new(xc + x + displ, yc + radius - displ),
            new(xc + x + displ, yc + radius),
        };

        Vector2D r = new(radius, radius);
        var geometry = new DrawingPathGeometry(points[0]);
        geometry.AddArc(r, angle, 1, 1, points[1]);
        geometry.AddPolyLine(points[2], points[3]);

        this.DrawGeometry(context, geometry);
    }
}
