/*
 * Adds one control point for a rectangle primitive's corner radius. The handle sits on the local
 * bottom edge, AbsoluteCornerRadius units from the left.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams;

[AdornersProvider(typeof(RectanglePrimitive))]
public class RectanglePrimitiveAdornersProvider : AdornersProvider<RectanglePrimitive>
{
    public override void GetAdorners(RectanglePrimitive element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);
        AddAdornerPoint(adorners, element, GetRadiusControlPoint, SetRadiusControlPoint, $"{nameof(element.Location)},{nameof(element.Size)},{nameof(element.Rotation)},{nameof(element.CornerRadius)}");
    }

    public Vector2D GetRadiusControlPoint(RectanglePrimitive element)
    {
        return element.ToExternalCoords(new Vector2D(element.AbsoluteCornerRadius, element.Size.Y));
    }

    public void SetRadiusControlPoint(RectanglePrimitive element, Vector2D value)
    {
        // The new radius is the point's local X alone. For example, a point at local (15, 70) sets
        // a radius of 15, and its Y has no effect.
        element.AbsoluteCornerRadius = element.ToInternalCoords(value).X;
    }
}
