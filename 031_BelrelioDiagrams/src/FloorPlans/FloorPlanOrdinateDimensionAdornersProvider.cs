/*
 * Gives an ordinate dimension the base handles plus one point that reads and assigns CalloutPoint
 * directly.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanOrdinateDimension))]
    public class FloorPlanOrdinateDimensionAdornersProvider : AdornersProvider<FloorPlanOrdinateDimension>
    {
        public override void GetAdorners(FloorPlanOrdinateDimension element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // Appended after the base handles, with the name list handed to AddAdornerPoint
            // unchanged.
            this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "StartPoint,EndPoint,CalloutSize");
        }


        public Vector2D GetControlPoint(FloorPlanOrdinateDimension element)
        {
            return element.CalloutPoint;
        }
        public void SetControlPoint(FloorPlanOrdinateDimension element, Vector2D value)
        {
            element.CalloutPoint = value;
        }
        
    }
}
