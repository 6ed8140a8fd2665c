/*
 * Gives door elements derived from FloorPlanDoorBase the base handles plus one draggable point
 * tied to the element's DoorControlPoint, which is read and assigned through the getter and setter
 * below.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;



namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanDoorBase))]
    public class FloorPlanDoorAdornersProvider : AdornersProvider<FloorPlanDoorBase>
    {
        public override void GetAdorners(FloorPlanDoorBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // Added after the base handles; the name list is handed to AddAdornerPoint unchanged
            // with the getter and setter.
            this.AddAdornerPoint(adorners, element, GetDoorControlPoint, SetDoorControlPoint, "Center,Rotation,Angle,Width");
        }


        public Vector2D GetDoorControlPoint(FloorPlanDoorBase element)
        {
            return element.DoorControlPoint;
        }
        public void SetDoorControlPoint(FloorPlanDoorBase element, Vector2D value)
        {
            element.DoorControlPoint = value;
        }

    }
}
