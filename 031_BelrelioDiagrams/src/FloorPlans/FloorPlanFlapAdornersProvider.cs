/*
 * Gives a FloorPlanFlap the base handles plus one draggable point that reads and assigns the
 * element's FlapControlPoint.
 */
using System.Collections.Generic;
using Belrelio.Drawing;


namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanFlap))]
    public class FloorPlanFlapAdornersProvider : AdornersProvider<FloorPlanFlap>
    {
        public override void GetAdorners(FloorPlanFlap element, IList<Adorner> adorners)
        {
           base.GetAdorners(element, adorners);
            // Appended after the base handles, with the name list handed to AddAdornerPoint
            // unchanged.
            this.AddAdornerPoint(adorners, element, GetFlapControlPoint, SetFlapControlPoint, "Center,Width,Rotation,Clearance");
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
