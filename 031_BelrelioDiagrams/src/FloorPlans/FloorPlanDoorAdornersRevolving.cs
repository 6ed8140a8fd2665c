/*
 * Gives a FloorPlanRevolving the base handles plus one draggable point bound to its
 * DoorControlPoint, using the same name list and getter/setter pattern as the FloorPlanDoorBase
 * provider.
 */
using System.Collections.Generic;
using Belrelio.Drawing;



namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanRevolving))]
    public class FloorPlanDoorAdornersRevolving : AdornersProvider<FloorPlanRevolving>
    {
        public override void GetAdorners(FloorPlanRevolving element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // The point is appended after whatever the base provider added.
            this.AddAdornerPoint(adorners, element, GetDoorControlPoint, SetDoorControlPoint, "Center,Rotation,Angle,Width");
        }


        public Vector2D GetDoorControlPoint(FloorPlanRevolving element)
        {
            return element.DoorControlPoint;
        }
        public void SetDoorControlPoint(FloorPlanRevolving element, Vector2D value)
        {
            element.DoorControlPoint = value;
        }

    }
}
