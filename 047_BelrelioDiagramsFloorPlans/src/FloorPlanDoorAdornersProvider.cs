/*
 * Gives door elements their editing handles: the inherited adorners plus one draggable point that
 * reads and writes DoorControlPoint.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanDoorBase))]
    public class FloorPlanDoorAdornersProvider : AdornersProvider<FloorPlanDoorBase>
    {
        public override void GetAdorners(FloorPlanDoorBase element, System.Collections.Generic.IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // The getter places the handle and the setter receives drags, and the quoted string
            // lists the properties this point depends on.
            adorners.AddAdornerPoint(element, GetDoorControlPoint, SetDoorControlPoint, "Center,Rotation,Angle,Width");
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
