/*
 * Adds one control point for a rectangle block's corner radius. The point sits at local
 * (AbsoluteCornerRadius, Size.Y) on the bottom edge.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams;

[AdornersProvider(typeof(RectangleBlock))]
public class RectangleBlockAdornersProvider : AdornersProvider<RectangleBlock>
{
    public override void GetAdorners(RectangleBlock element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);
        AddAdornerPoint(adorners, element, GetRadiusControlPoint, SetRadiusControlPoint, $"{nameof(element.Location)},{nameof(element.Size)},{nameof(element.Rotation)},{nameof(element.CornerRadius)}");
    }

    public Vector2D GetRadiusControlPoint(RectangleBlock element)
    {
        return element.ToExternalCoords(new Vector2D(element.AbsoluteCornerRadius, element.Size.Y));
    }

    public void SetRadiusControlPoint(RectangleBlock element, Vector2D value)
    {
        // Only the local X of the new point is used, so vertical movement is ignored. A point 12
        // units from the left edge gives a radius of 12.
        element.AbsoluteCornerRadius = element.ToInternalCoords(value).X;
    }
}
