/*
 * Adds one control point that adjusts a sectioned block's corner radius, placed at local
 * (AbsoluteCornerRadius, Size.Y) on the bottom edge.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams;

[AdornersProvider(typeof(SectionedRectangleBlock))]
public class SectionedRectangleBlockAdornersProvider : AdornersProvider<SectionedRectangleBlock>
{
    public override void GetAdorners(SectionedRectangleBlock element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);

        AddAdornerPoint(adorners, element, GetRadiusControlPoint, SetRadiusControlPoint, $"{nameof(element.Location)},{nameof(element.Size)},{nameof(element.Rotation)},{nameof(element.CornerRadius)}");
    }

    public Vector2D GetRadiusControlPoint(SectionedRectangleBlock element)
    {
        return element.ToExternalCoords(new Vector2D(element.AbsoluteCornerRadius, element.Size.Y));
    }

    public void SetRadiusControlPoint(SectionedRectangleBlock element, Vector2D value)
    {
        // Only the local X is kept. With the block unrotated at Location (10, 10), a point at (30,
        // 90) gives a radius of 20.
        element.AbsoluteCornerRadius = element.ToInternalCoords(value).X;
    }
}
