/*
 * Gives an ArrowShapeSType two horizontal handles. They set start and end displacements, measured
 * beyond the left and right edges. The start handle sits at 87.5% of the height and the end handle
 * at 25%. Only the dragged X changes each displacement.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(ArrowShapeSType))]
    public class ArrowShapeSTypeAdornersProvider : AdornersProvider<ArrowShapeSType>
    {
        public override void GetAdorners(ArrowShapeSType element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetStartControlPoint, SetStartControlPoint, "Location,Size,Rotation,StartDisplacement");
            this.AddAdornerPoint(adorners, element, GetEndControlPoint, SetEndControlPoint, "Location,Size,Rotation,EndDisplacement");
        }

        public Vector2D GetStartControlPoint(ArrowShapeSType element)
        {
            // The start displacement grows to the left, hence the subtraction from X 0.
            return element.ToExternalCoords(element.Size.MultiplyComponents(0, 0.875) - new Vector2D(element.AbsoluteStartDisplacement, 0));
        }
        public void SetStartControlPoint(ArrowShapeSType element, Vector2D value)
        {
            // Negation keeps the sign convention of the getter, so dragging to X -30 stores 30.
            element.AbsoluteStartDisplacement = -element.ToInternalCoords(value).X;
        }

        public Vector2D GetEndControlPoint(ArrowShapeSType element)
        {
            // The end handle sits past the right edge by the displacement.
            return element.ToExternalCoords(element.Size.MultiplyComponents(1, 0.25) + new Vector2D(element.AbsoluteEndDisplacement, 0));
        }
        public void SetEndControlPoint(ArrowShapeSType element, Vector2D value)
        {
            // For example, a width of 200 with a drag to X 230 stores 30; dragging inside the edge
            // gives a negative value.
            element.AbsoluteEndDisplacement = element.ToInternalCoords(value).X - element.Size.X;
        }
    }
}
