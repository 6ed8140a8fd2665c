/*
 * Adds four handles to T-shaped rooms, two per side notch. Each handle edits one of the relative
 * displacements XLeft, YLeft, XRight and YRight. Each getter places its point in room-internal
 * coordinates, with y displacements measured up from the bottom edge. Each setter inverts only its
 * own axis and ignores drags when that size is zero.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanTRoom))]
    public class FloorPlanTRoomAdornersProvider : AdornersProvider<FloorPlanTRoom>
    {
        #region Overrides of AdornersProvider

        public override void GetAdorners(FloorPlanTRoom element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetXLeftControlPoint, SetXLeftControlPoint, 
                "Location,Size,Rotation,DisplacementXLeft,DisplacementYLeft,DisplacementXRight,DisplacementYRight");
            this.AddAdornerPoint(adorners, element, GetYLeftControlPoint, SetYLeftControlPoint, 
                "Location,Size,Rotation,DisplacementXLeft,DisplacementYLeft,DisplacementXRight,DisplacementYRight");

            this.AddAdornerPoint(adorners, element, GetXRightControlPoint, SetXRightControlPoint, 
                "Location,Size,Rotation,DisplacementXLeft,DisplacementYLeft,DisplacementXRight,DisplacementYRight");
            this.AddAdornerPoint(adorners, element, GetYRightControlPoint, SetYRightControlPoint, 
                "Location,Size,Rotation,DisplacementXLeft,DisplacementYLeft,DisplacementXRight,DisplacementYRight");
        }
        #endregion

        public Vector2D GetXLeftControlPoint(FloorPlanTRoom element)
        {
            // x is the XLeft fraction of the width from the left edge, and y sits halfway through
            // the YLeft band. With Size (200,100), XLeft 0.25 and YLeft 0.4, the point is (50,80).
            return element.ToExternalCoords(new Vector2D(element.Size.X * element.RelativeDisplacementXLeft, element.Size.Y * (1 - element.RelativeDisplacementYLeft * 0.5)));

        }

        public void SetXLeftControlPoint(FloorPlanTRoom element, Vector2D value)
        {
            // Internal x 60 of width 200 gives XLeft 0.3. The dragged y is discarded.
            if (element.Size.X > 0)
                element.RelativeDisplacementXLeft = element.ToInternalCoords(value).X / element.Size.X;
        }

        public Vector2D GetYLeftControlPoint(FloorPlanTRoom element)
        {
            // Using the same example, the point is halfway into the XLeft band at the band's top
            // edge: (25,60).
            return element.ToExternalCoords(new Vector2D(element.Size.X * element.RelativeDisplacementXLeft*0.5, element.Size.Y * (1 - element.RelativeDisplacementYLeft)));
        }

        public void SetYLeftControlPoint(FloorPlanTRoom element, Vector2D value)
        {
            // Measured from the bottom: internal y 70 of height 100 gives YLeft 0.3.
            if (element.Size.Y > 0)
                element.RelativeDisplacementYLeft = (element.Size.Y - element.ToInternalCoords(value).Y) / element.Size.Y;
        }

        public Vector2D GetXRightControlPoint(FloorPlanTRoom element)
        {
            // This mirrors the left handle, with x measured back from the right edge. XRight 0.25
            // and YRight 0.4 give (150,80).
            return element.ToExternalCoords(new Vector2D(element.Size.X * (1- element.RelativeDisplacementXRight), element.Size.Y * (1 - element.RelativeDisplacementYRight * 0.5)));

        }

        public void SetXRightControlPoint(FloorPlanTRoom element, Vector2D value)
        {
            // Internal x 150 of width 200 gives (200−150)/200 = 0.25.
            if (element.Size.X > 0)
                element.RelativeDisplacementXRight = (element.Size.X - element.ToInternalCoords(value).X) / element.Size.X;
        }

        public Vector2D GetYRightControlPoint(FloorPlanTRoom element)
        {
            // The same example gives (175,60).
            return element.ToExternalCoords(new Vector2D(element.Size.X *(1- element.RelativeDisplacementXRight*0.5), element.Size.Y * (1 - element.RelativeDisplacementYRight)));
        }

        public void SetYRightControlPoint(FloorPlanTRoom element, Vector2D value)
        {
            // Internal y 60 of height 100 gives YRight 0.4.
            if (element.Size.Y > 0)
                element.RelativeDisplacementYRight = (element.Size.Y - element.ToInternalCoords(value).Y) / element.Size.Y;
        }
    }
}
