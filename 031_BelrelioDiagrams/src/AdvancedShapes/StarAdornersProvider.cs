using Belrelio.Drawing;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes;

/// <summary>
/// Defines the adorners provider for the <see cref="Star"/>
/// </summary>
[AdornersProvider(typeof(Star))]
public class StarAdornersProvider : AdornersProvider<Star>
{
    /// <inheritdoc/>
    public override void GetAdorners(Star element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);
        AddAdornerPoint(adorners, element, GetRadiusControlPoint, SetRadiusControlPoint, "Location,Size,Rotation,StartAngle,Sides");
    }
    /// <summary>
    /// Gets the internal radius control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetRadiusControlPoint(Star element)
    {
        // Same placement as the gear's inner handle: 1.5 side steps past the start, with angle 0
        // at top-center.
        double angle = element.StartAngle.ConvertToRadians() - Math.PI / 2 + 1.5 * Math.PI * 2 / element.Sides;
        var point = (element.Size / 2) + new Vector2D(element.Size.X * Math.Cos(angle), element.Size.Y * Math.Sin(angle)) / 2 * element.RelativeInnerRadius;
        return element.ToExternalCoords(point);
    }
    /// <summary>
    /// Sets the internal radius control point
    /// </summary>
    /// <param name="element">The element</param>
    public void SetRadiusControlPoint(Star element, Vector2D value)
    {
        Vector2D point = element.ToInternalCoords(value) - element.Size / 2;

        // Cross-scaling by Size undoes the ellipse stretch so Atan2 yields the parametric angle.
        double angle = Math.Atan2(point.Y * element.Size.X, point.X * element.Size.Y);
        Vector2D mul = new(element.Size.X * Math.Cos(angle), element.Size.Y * Math.Sin(angle));
        mul = mul / 2;
        // Drag distance over the rim radius at that angle, capped at 1 so the inner radius stays
        // within the outer rim.
        element.RelativeInnerRadius = Math.Min(1d, point.Length / mul.Length);
    }
}
