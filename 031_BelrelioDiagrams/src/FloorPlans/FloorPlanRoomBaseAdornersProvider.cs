/*
 * Gives room elements a thickness handle on top of the base handles and gives them no connect
 * handles.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanRoomBase))]
    public class FloorPlanRoomBaseAdornersProvider : AdornersProvider<FloorPlanRoomBase>
    {
        public override void GetAdorners(FloorPlanRoomBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetThicknessControlPoint, SetThicknessControlPoint, "Location,Size,Rotation,Thickness");
        }

        /// <summary>
        /// Left empty, so rooms show no connect handles.
        /// </summary>
        public override void GetConnectAdorners(FloorPlanRoomBase element, IList<Adorner> adorners)
        {
        }

        public Vector2D GetThicknessControlPoint(FloorPlanRoomBase element)
        {
            // The handle sits diagonally outside the top-left corner, offset by the thickness on
            // both internal axes.
            return element.ToExternalCoords(new Vector2D(-element.ActualThickness, -element.ActualThickness));
        }
        public void SetThicknessControlPoint(FloorPlanRoomBase element, Vector2D value)
        {
            Vector2D p = element.ToInternalCoords(value);
            // The smaller of the two offsets wins. Example: dragging to internal (-12, -7) sets
            // thickness 7.
            element.ActualThickness = Math.Min(-p.X, -p.Y);
        }
    }
}
