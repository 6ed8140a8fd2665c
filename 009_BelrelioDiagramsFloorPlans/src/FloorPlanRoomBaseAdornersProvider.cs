/*
 * Gives every room a handle for wall thickness on top of the base adorners. It adds no connect
 * adorners.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanRoomBase))]
    public class FloorPlanRoomBaseAdornersProvider : AdornersProvider<FloorPlanRoomBase>
    {
        #region Overrides of AdornersProvider

        public override void GetAdorners(FloorPlanRoomBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            this.AddAdornerPoint(adorners, element, GetThicknessControlPoint, SetThicknessControlPoint, 
                "Location,Size,Rotation,Thickness");
        }

        /// <summary>
        /// The empty override means rooms offer no connection points.
        /// </summary>
        public override void GetConnectAdorners(FloorPlanRoomBase element, IList<Adorner> adorners)
        {
        }
        #endregion

        public Vector2D GetThicknessControlPoint(FloorPlanRoomBase element)
        {
            // The handle sits diagonally outside the internal origin, one thickness away on each
            // axis.
            return element.ToExternalCoords(new Vector2D(-element.ActualThickness, -element.ActualThickness));

        }

        public void SetThicknessControlPoint(FloorPlanRoomBase element, Vector2D value)
        {
            Vector2D internalCoords = element.ToInternalCoords(value);

            // The smaller of the two outward offsets wins. For example, internal (−3,−8) gives a
            // thickness of 3.
            element.ActualThickness = System.Math.Min(-internalCoords.X, -internalCoords.Y);
        }
    }
}
