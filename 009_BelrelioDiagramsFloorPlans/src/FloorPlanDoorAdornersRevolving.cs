/*
 * Supplies the adorners for revolving-door elements: the base set plus one draggable point. The
 * getter and setter pair read and write the element's DoorControlPoint directly, with no
 * conversion.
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
            // The property names are passed together as one comma-separated string.
            this.AddAdornerPoint(adorners, element, GetDoorControlPoint, SetDoorControlPoint, "Center,Rotation,Angle,Width");
        }

        public  Vector2D GetDoorControlPoint(FloorPlanRevolving element)
        {
            return element.DoorControlPoint;
        }

        public  void SetDoorControlPoint(FloorPlanRevolving element, Vector2D value)
        {
            element.DoorControlPoint = value;
        }
    }
}
