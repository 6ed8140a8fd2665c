/*
 * Adds one draggable point to a rectangle block that sets its AbsoluteCornerRadius. The point sits
 * on the bottom edge of the internal space, offset from the left by the radius. For a radius of 10
 * and a height of 50, it is at (10, 50).
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(RectangleBlock))]
    public class RectangleBlockAdornersProvider : AdornersProvider<RectangleBlock>
    {
        public override void GetAdorners(RectangleBlock element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, this.GetRadiusControlPoint, this.SetRadiusControlPoint, "Location,Size,Rotation,CornerRadius");
        }

        public Vector2D GetRadiusControlPoint(RectangleBlock element)
        {
            return element.ToExternalCoords(new Vector2D(element.AbsoluteCornerRadius, element.Size.Y));
        }

        public void SetRadiusControlPoint(RectangleBlock element, Vector2D value)
        {
            // Only the internal X of the drag is used, and the value is assigned without clamping.
            element.AbsoluteCornerRadius = element.ToInternalCoords(value).X;
        }
    }
}
