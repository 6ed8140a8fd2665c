/*
 * Draws a revolving door: an opening background, a circle inside the borders and four rays 90
 * degrees apart. Angle, in radians, sets the offset of the rays from the element's rotation in
 * degrees, and DoorControlPoint lets a handle on a ray's end edit it. For example, with Width 48
 * and Border 5 the radius is 19 and DoorSide is min(20, 8) = 8.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans;

[StoredClass("FloorPlans.Revolving")]
public class FloorPlanRevolving : FloorPlanHitch
{
    public static readonly AutomatedPropertyKey AnglePropertyKey = new AutomatedPropertyKey();

    [AutomatedProperty(DefaultValue = Math.PI / 4, IsNotNull = true)]
    [UpdatesVisuals]
    public double Angle
    {
        get => (double)GetValue(AnglePropertyKey);
        set => SetValue(AnglePropertyKey, value);
    }

    /// <summary>
    /// Capped at 20 and shrinks with the width, so narrow doors keep proportionate ray ends.
    /// </summary>
    protected virtual double DoorSide => Math.Min(20, AbsoluteWidth / 6);

    public Vector2D DoorControlPoint
    {
        // Sits on the first ray's tip at the circle radius, combining Rotation in radians with
        // Angle.
        get => Center + Vector2D.FromPolar((AbsoluteWidth - 2 * Border) / 2, GeometryUtilities.ConvertToRadians(Rotation) + Angle);
        set
        {
            var v = value - Center;
            // Points within 1e-9 of the centre have no defined direction, so they leave Angle
            // unchanged.
            if (v.Length > 1e-9)
                Angle = v.Angle - GeometryUtilities.ConvertToRadians(Rotation);
        }
    }
    private void DrawRay(IDrawingContext context, double angle)
    {
        var len = (AbsoluteWidth - 2 * Border) / 2; //длина луча
        var s = DoorSide; //длина стороны дугового сектора
        var p0 = Center;
        var p1 = p0 + Vector2D.FromPolar(len, angle); // конечная точка луча
        var p2 = p1 + Vector2D.FromPolar(s / 2, angle + Math.PI / 2); //конечная точка верхней стороны дугового сектора
        var p3 = p1 + Vector2D.FromPolar(s / 2, angle - Math.PI / 2); //конечная точка нижней стороны дугового сектора
        var p4 = p2 - Vector2D.FromPolar(len - s / 2, angle); //начальная точка верхней стороны дугового сектора
        var p5 = p3 - Vector2D.FromPolar(len - s / 2, angle); //начальная точка нижней стороны дугового сектора

        // The tip edge is s wide at distance len; the polygon narrows back to the centre point p0.
        DrawWhitePolygon(context, new[] { p0, p4, p2, p3, p5 }); //рисуем 1/4 части круга петли
    }

    protected override void DrawContent(IDrawingContext context)
    {
        DrawOpeningBackground(context);
        var r = (AbsoluteWidth - 2 * Border) / 2;
        DrawingExtensions.DrawCircleByCenter(this, context, Center, r, FillPattern.Transparent);
        for (int i = 0; i < 4; i++)
            DrawRay(context, GeometryUtilities.ConvertToRadians(Rotation) + Angle + Math.PI / 2 * i);
    }
}
