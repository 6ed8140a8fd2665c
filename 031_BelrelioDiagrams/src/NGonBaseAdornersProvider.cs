/*
 * Adds two control points to a regular polygon. One sets the start angle by sweeping around the
 * centre, and the other sets the side count by moving along the local vertical axis. Getters
 * compute local points and convert them with ToExternalCoords; setters convert back with
 * ToInternalCoords before solving for the property.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System.Collections.Generic;

namespace Belrelio.Diagrams;

[AdornersProvider(typeof(NGonBase))]
public class NGonBaseAdornersProvider : AdornersProvider<NGonBase>
{
    public override void GetAdorners(NGonBase element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);
        AddAdornerPoint(adorners, element, GetRadiusControlPoint, SetRadiusControlPoint, $"{nameof(element.Location)},{nameof(element.Size)},{nameof(element.Rotation)},{nameof(element.StartAngle)},{nameof(element.Sides)}");
        AddAdornerPoint(adorners, element, GetSidesControlPoint, SetSidesControlPoint, $"{nameof(element.Location)},{nameof(element.Size)},{nameof(element.Rotation)},StarAngle,{nameof(element.Sides)}");
    }

    public override void GetConnectAdorners(NGonBase element, IList<Adorner> adorners)
    {
        var document = element.GetDocument();
        if (document != null && document.DocumentType is FlowDocumentTypeBase && element.FigurePort != null)
            adorners.Add(new OutsideConnectAdorner(Container, element, element.FigurePort));
    }

    public Vector2D GetRadiusControlPoint(NGonBase element)
    {
        // This is the angle of the second vertex. With Sides 4 and StartAngle 0 it is -90 + 90 = 0
        // degrees, which puts the handle at (Size.X, Size.Y/2), the middle of the right edge.
        var angle = GeometryUtilities.ConvertToRadians(element.StartAngle) - ValueHelper.Degree90InRadians +  2 * Math.PI / element.Sides;
        var internalPoint = element.Size / 2 + new Vector2D(element.Size.X * Math.Cos(angle), element.Size.Y * Math.Sin(angle)) / 2;
        return element.ToExternalCoords(internalPoint);
    }

    public void SetRadiusControlPoint(NGonBase element, Vector2D value)
    {
        var internalPoint = element.ToInternalCoords(value) - element.Size / 2;

        // Multiplying Y by Size.X and X by Size.Y cancels the ellipse stretch before Atan2; the
        // offsets from the getter are then reversed.
        var phi = Math.Atan2(internalPoint.Y * element.Size.X, internalPoint.X * element.Size.Y) + ValueHelper.Degree90InRadians - 2 * Math.PI / element.Sides;
        element.StartAngle = GeometryUtilities.ConvertToDegrees(phi);
    }

    public Vector2D GetSidesControlPoint(NGonBase element)
    {
        // Each side moves the handle Size.Y*0.9/48 below the centre, so 24 sides sit 0.45*Size.Y
        // down.
        var internalPoint = element.Size / 2 + new Vector2D(0, (element.Sides) * element.Size.Y * 0.9 / 48);
        return element.ToExternalCoords(internalPoint);
    }

    public void SetSidesControlPoint(NGonBase element, Vector2D value)
    {
        var internalPoint = element.ToInternalCoords(value) - element.Size / 2;
        // The value is truncated and clamped to 3..24, so a point above the centre gives 3 sides.
        // For example, with Size.Y 100, a point 15 below the centre gives 15*48/90 = 8 sides.
        element.Sides = Math.Min(24, Math.Max(3, (int)(internalPoint.Y * 48 / (element.Size.Y * 0.9))));
    }
}
