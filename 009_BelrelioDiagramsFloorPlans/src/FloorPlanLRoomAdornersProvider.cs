/*
 * Adds two handles to L-shaped rooms that edit the relative displacements of the cut-out corner.
 * Each getter places its point in room-internal coordinates and converts it to external
 * coordinates. Each setter converts a dragged point back and keeps only one axis as a fraction of
 * the size.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
   [AdornersProvider(typeof(FloorPlanLRoom))]
    public class FloorPlanLRoomAdornersProvider : AdornersProvider<FloorPlanLRoom>
    {
        #region Overrides of AdornersProvider

        public override void GetAdorners(FloorPlanLRoom element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            this.AddAdornerPoint(adorners, element, GetXControlPoint, SetXControlPoint, 
                "Location,Size,Rotation,DisplacementX,DisplacementY");
            this.AddAdornerPoint(adorners, element, GetYControlPoint, SetYControlPoint, 
                "Location,Size,Rotation,DisplacementX,DisplacementY");

        }
        #endregion

        public Vector2D GetXControlPoint(FloorPlanLRoom element)
        {
            // x is measured back from the right edge and y sits halfway through the Y
            // displacement. With Size (100,80), X 0.3 and Y 0.5, the point is (70,20).
            return element.ToExternalCoords(new Vector2D(element.Size.X * (1 - element.RelativeDisplacementX), element.Size.Y * element.RelativeDisplacementY * 0.5));

        }

        /// <summary>
        /// This is the inverse of the getter's x: internal x 70 of width 100 gives (100−70)/100 =
        /// 0.3. The dragged y is discarded, and a zero width skips the update to avoid division by
        /// zero.
        /// </summary>
        public void SetXControlPoint(FloorPlanLRoom element, Vector2D value)
        {
            if (element.Size.X > 0)
                element.RelativeDisplacementX = (element.Size.X - element.ToInternalCoords(value).X) / element.Size.X;
        }

        public Vector2D GetYControlPoint(FloorPlanLRoom element)
        {
            // This is the same corner, but x sits halfway into the X displacement and y at its
            // full value. With the same example, the point is (85,40).
            return element.ToExternalCoords(new Vector2D(element.Size.X * (1 - element.RelativeDisplacementX * 0.5), element.Size.Y * element.RelativeDisplacementY));

        }

        public void SetYControlPoint(FloorPlanLRoom element, Vector2D value)
        {
            // y is measured from the top: internal y 40 of height 80 gives 0.5. No clamping is
            // applied.
            if (element.Size.Y > 0)
                element.RelativeDisplacementY = element.ToInternalCoords(value).Y / element.Size.Y;
        }
    }
}
