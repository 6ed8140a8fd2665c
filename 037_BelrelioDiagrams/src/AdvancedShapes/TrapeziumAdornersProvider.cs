/*
 * Adds one control point on a trapezium's top edge that sets its displacement as a fraction of the
 * width, converting between external and internal coordinates.
 */
using Belrelio.Drawing;
using System.Collections;
using System.Collections.Generic;


namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(Trapezium))]
    public class TrapeziumAdornersProvider : AdornersProvider<Trapezium>
    {
        public override void GetAdorners(Trapezium element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation");
        }

        public Vector2D GetControlPoint(Trapezium element)
        {
            // With width 200 and RelativeDisplacement 0.25, the point sits at internal (50,0).
            return element.ToExternalCoords(new Vector2D(element.Size.X * element.RelativeDisplacement, 0));
        }
        public void SetControlPoint(Trapezium element, Vector2D value)
        {
            var size = element.Size;
            // A near-zero width would make the division below blow up, so the drag is ignored.
            if (size.X < 1e-9)
                return;

            element.RelativeDisplacement = element.ToInternalCoords(value).X / element.Size.X;
        }
    }
}
