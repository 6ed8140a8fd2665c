/*
 * Gives an L-shaped room two handles on top of the base set. One handle sets RelativeDisplacementX
 * and the other sets RelativeDisplacementY. Each getter places its handle from the size and the
 * two fractions in the room's internal coordinates, and each setter converts the dragged point
 * back and solves for one fraction.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanLRoom))]
    public class FloorPlanLRoomAdornersProvider : AdornersProvider<FloorPlanLRoom>
    {
        public override void GetAdorners(FloorPlanLRoom element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetXControlPoint, SetXControlPoint, "Location,Size,Rotation,DisplacementX,DisplacementY");
            this.AddAdornerPoint(adorners, element, GetYControlPoint, SetYControlPoint, "Location,Size,Rotation,DisplacementX,DisplacementY");
        }

        public Vector2D GetXControlPoint(FloorPlanLRoom element)
        {
            // Example: Size (100,80), RelativeDisplacementX 0.3 and RelativeDisplacementY 0.5 put
            // this handle at internal (70, 20).
            return element.ToExternalCoords(new Vector2D(element.Size.X * (1 - element.RelativeDisplacementX), element.Size.Y * element.RelativeDisplacementY * 0.5));
        }
        public void SetXControlPoint(FloorPlanLRoom element, Vector2D value)
        {
            // The zero-width guard avoids dividing by zero and leaves the value unchanged.
            // Example: with width 100, dragging to internal x 60 gives (100 - 60) / 100 = 0.4.
            if (element.Size.X > 0)
                element.RelativeDisplacementX = (element.Size.X - element.ToInternalCoords(value).X) / element.Size.X;
        }

        public Vector2D GetYControlPoint(FloorPlanLRoom element)
        {
            // With the same example values, this handle sits at internal (85, 40).
            return element.ToExternalCoords(new Vector2D(element.Size.X * (1 - element.RelativeDisplacementX * 0.5), element.Size.Y * element.RelativeDisplacementY));
        }

        public void SetYControlPoint(FloorPlanLRoom element, Vector2D value)
        {
            // Only the internal y is used. Dragging to y 20 on a height of 80 gives 0.25, and a
            // zero height leaves the value unchanged.
            if (element.Size.Y > 0)
                element.RelativeDisplacementY = element.ToInternalCoords(value).Y / element.Size.Y;
        }
    }
}
