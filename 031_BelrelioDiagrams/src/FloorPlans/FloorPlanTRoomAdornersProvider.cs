/*
 * Provides four draggable control points for a FloorPlanTRoom, one pair for the left displacements
 * and one pair for the right. Each getter turns a relative fraction into a point in the room's
 * local box, where X runs 0..Size.X and Y runs 0..Size.Y, and maps it out with ToExternalCoords.
 * Each setter maps a dragged point back with ToInternalCoords and stores a new fraction from one
 * axis only.
 */
using Belrelio;
using Belrelio.Diagrams.FloorPlans;
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanTRoom))]
    public class FloorPlanTRoomAdornersProvider : AdornersProvider<FloorPlanTRoom>
    {

        public override void GetAdorners(FloorPlanTRoom element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // All four points are registered with the same seven property names, joined by commas.
            this.AddAdornerPoint(adorners, element, this.GetXLeftControlPoint, this.SetXLeftControlPoint, nameof(FloorPlanTRoom.Location) + "," + nameof(FloorPlanTRoom.Size) + "," + nameof(FloorPlanTRoom.Rotation) + "," + nameof(FloorPlanTRoom.DisplacementXLeft) + "," + nameof(FloorPlanTRoom.DisplacementYLeft) + "," + nameof(FloorPlanTRoom.DisplacementXRight) + "," + nameof(FloorPlanTRoom.DisplacementYRight));
            this.AddAdornerPoint(adorners, element, this.GetYLeftControlPoint, this.SetYLeftControlPoint, nameof(FloorPlanTRoom.Location) + "," + nameof(FloorPlanTRoom.Size) + "," + nameof(FloorPlanTRoom.Rotation) + "," + nameof(FloorPlanTRoom.DisplacementXLeft) + "," + nameof(FloorPlanTRoom.DisplacementYLeft) + "," + nameof(FloorPlanTRoom.DisplacementXRight) + "," + nameof(FloorPlanTRoom.DisplacementYRight));
            this.AddAdornerPoint(adorners, element, this.GetXRightControlPoint, this.SetXRightControlPoint, nameof(FloorPlanTRoom.Location) + "," + nameof(FloorPlanTRoom.Size) + "," + nameof(FloorPlanTRoom.Rotation) + "," + nameof(FloorPlanTRoom.DisplacementXLeft) + "," + nameof(FloorPlanTRoom.DisplacementYLeft) + "," + nameof(FloorPlanTRoom.DisplacementXRight) + "," + nameof(FloorPlanTRoom.DisplacementYRight));
            this.AddAdornerPoint(adorners, element, this.GetYRightControlPoint, this.SetYRightControlPoint, nameof(FloorPlanTRoom.Location) + "," + nameof(FloorPlanTRoom.Size) + "," + nameof(FloorPlanTRoom.Rotation) + "," + nameof(FloorPlanTRoom.DisplacementXLeft) + "," + nameof(FloorPlanTRoom.DisplacementYLeft) + "," + nameof(FloorPlanTRoom.DisplacementXRight) + "," + nameof(FloorPlanTRoom.DisplacementYRight));

        }
        public Vector2D GetXLeftControlPoint(FloorPlanTRoom element)
        {
            // X is the left fraction of the width; Y sits halfway into the left Y displacement.
            // For Size (10, 8), XLeft 0.3 and YLeft 0.5, the local point is (3, 8 * (1 - 0.25)) =
            // (3, 6).
            return element.ToExternalCoords(new Vector2D(element.Size.X * element.RelativeDisplacementXLeft, element.Size.Y * (1 - element.RelativeDisplacementYLeft * 0.5)));
        }
        public void SetXLeftControlPoint(FloorPlanTRoom element, Vector2D value)
        {
            // A zero or negative width skips the update and avoids dividing by zero. The result is
            // not clamped, so a drag past an edge gives a fraction below 0 or above 1.
            if (element.Size.X > 0)
                element.RelativeDisplacementXLeft = element.ToInternalCoords(value).X / element.Size.X;
        }
        public Vector2D GetYLeftControlPoint(FloorPlanTRoom element)
        {
            // Y is measured back from the Size.Y edge, and X sits at half the left X fraction.
            return element.ToExternalCoords(new Vector2D(element.Size.X * element.RelativeDisplacementXLeft * 0.5, element.Size.Y * (1 - element.RelativeDisplacementYLeft)));
        }
        public void SetYLeftControlPoint(FloorPlanTRoom element, Vector2D value)
        {
            // Inverts the getter's Y: a local Y of 6 with height 8 gives (8 - 6) / 8 = 0.25.
            if (element.Size.Y > 0)
                element.RelativeDisplacementYLeft = (element.Size.Y - element.ToInternalCoords(value).Y) / element.Size.Y;
        }
        public Vector2D GetXRightControlPoint(FloorPlanTRoom element)
        {
            // Mirrors the left point, with X measured back from the Size.X edge.
            return element.ToExternalCoords(new Vector2D(element.Size.X * (1 - element.RelativeDisplacementXRight), element.Size.Y * (1 - element.RelativeDisplacementYRight * 0.5)));
        }
        public void SetXRightControlPoint(FloorPlanTRoom element, Vector2D value)
        {
            if (element.Size.X > 0)
                element.RelativeDisplacementXRight = (element.Size.X - element.ToInternalCoords(value).X) / element.Size.X;
        }
        public Vector2D GetYRightControlPoint(FloorPlanTRoom element)
        {
            return element.ToExternalCoords(new Vector2D(element.Size.X * (1 - element.RelativeDisplacementXRight * 0.5), element.Size.Y * (1 - element.RelativeDisplacementYRight)));
        }
        public void SetYRightControlPoint(FloorPlanTRoom element, Vector2D value)
        {
            // As on the left, a non-positive height leaves the fraction unchanged.
            if (element.Size.Y > 0)
                element.RelativeDisplacementYRight = (element.Size.Y - element.ToInternalCoords(value).Y) / element.Size.Y;
        }
    }
}
