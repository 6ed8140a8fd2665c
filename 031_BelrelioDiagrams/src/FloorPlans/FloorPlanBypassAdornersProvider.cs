/*
 * Gives a FloorPlanBypass the base editing handles plus one draggable point, read from and written
 * back to the element's BypassControlPoint through the getter and setter below.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanBypass))]
    public class FloorPlanBypassAdornersProvider : AdornersProvider<FloorPlanBypass>
    {
        public override void GetAdorners(FloorPlanBypass element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // Base handles go in first, so the bypass point is added after them; the
            // comma-separated names are passed to AddAdornerPoint along with the getter and
            // setter.
            this.AddAdornerPoint(adorners, element, GetBypassControlPoint, SetBypassControlPoint, "Center,Width,Rotation,Clearance");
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
