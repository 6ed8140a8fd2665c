/*
 * Gives bypass elements their editing handles: the inherited adorners plus one draggable point
 * tied to BypassControlPoint.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanBypass))]
    public class FloorPlanBypassAdornersProvider : AdornersProvider<FloorPlanBypass>
    {
        public override void GetAdorners(FloorPlanBypass element, System.Collections.Generic.IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // The getter places the handle and the setter receives drags, and the quoted string
            // lists the properties this point depends on.
            adorners.AddAdornerPoint(element, GetBypassControlPoint, SetBypassControlPoint, "Center,Width,Rotation,Clearance");
        }

        public Vector2D GetBypassControlPoint(FloorPlanBypass element)
        {
            return element.BypassControlPoint;
        }

        public void SetBypassControlPoint(FloorPlanBypass element, Vector2D value)
        {
            element.BypassControlPoint = value;
        }
    }
}
