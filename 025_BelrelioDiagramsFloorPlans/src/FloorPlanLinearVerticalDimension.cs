/*
 * Linear dimension whose callouts run along the x axis, so it measures vertical distance.
 */
namespace Belrelio.Diagrams.FloorPlans
{
    [Serialization.StoredClass("FloorPlans.VerticalDimension")]
    public class FloorPlanLinearVerticalDimension : FloorPlanLinearDimensionBase
    {


        public override double CalloutAngleInRadians
        {
            get { return 0.0; }
        }

    }
}
