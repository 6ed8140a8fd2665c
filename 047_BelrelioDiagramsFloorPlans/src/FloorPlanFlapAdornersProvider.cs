/*
 * Gives flap elements their editing handles: the inherited adorners plus one draggable point that
 * reads and writes FlapControlPoint.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanFlap))]
    public class FloorPlanFlapAdornersProvider : AdornersProvider<FloorPlanFlap>
    {
        public override void GetAdorners(FloorPlanFlap element, System.Collections.Generic.IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // The getter places the handle and the setter receives drags, and the quoted string
            // lists the properties this point depends on.
            adorners.AddAdornerPoint(element, GetFlapControlPoint, SetFlapControlPoint, "Center,Width,Rotation,Clearance");
        }

        public Vector2D GetFlapControlPoint(FloorPlanFlap element)
        {
            return element.FlapControlPoint;
        }

        public void SetFlapControlPoint(FloorPlanFlap element, Vector2D value)
        {
            element.FlapControlPoint = value;
        }
    }
}
