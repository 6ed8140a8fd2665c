/*
 * Places a dropped ordinate dimension as a 160-unit segment centred on the drop point, along its
 * earlier direction.
 */
using Belrelio.Diagrams.FloorPlans.Dimensioning;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans.DesignTime.Dimensioning
{
    [Initializer(typeof(FloorPlanOrdinateDimension))]
    public class FloorPlanOrdinateDimensionInitializer
        : Initializer<FloorPlanOrdinateDimension>
    {
        public override void Drop( FloorPlanOrdinateDimension element, Vector2D point )
        {
            double angle = ( element.StartPoint - element.EndPoint ).Angle;
            base.Drop( element, point );
            element.StartPoint = point + Vector2D.FromPolar( 80, angle );
            element.EndPoint = point - Vector2D.FromPolar( 80, angle );
            // Negative, unlike the linear initializer's 40, so the callout starts on the opposite
            // side.
            element.CalloutSize = -40;
        }
    }
}
