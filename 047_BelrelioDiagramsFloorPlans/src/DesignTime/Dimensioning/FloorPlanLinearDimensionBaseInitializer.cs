/*
 * Lays out a newly dropped linear dimension centred on the drop point, keeping the direction of
 * its existing points.
 */
using Belrelio.Diagrams.FloorPlans.Dimensioning;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans.DesignTime.Dimensioning
{
    [Initializer( typeof( FloorPlanLinearDimensionBase ) )]
    public class FloorPlanLinearDimensionBaseInitializer
        : Initializer<FloorPlanLinearDimensionBase>
    {
        public override void Drop( FloorPlanLinearDimensionBase element, Vector2D point )
        {
            // Read before base.Drop. Example: angle 0 and drop (200,100) give StartPoint (280,100)
            // and EndPoint (120,100).
            double angle = ( element.StartPoint - element.EndPoint ).Angle;
            base.Drop( element, point );
            element.StartPoint = point + Vector2D.FromPolar( 80, angle );
            element.EndPoint = point - Vector2D.FromPolar( 80, angle );
            element.CalloutSize = 40;
            // Text is offset 10 units along the callout direction.
            element.TextDisplacement = Vector2D.FromPolar( 10, element.CalloutAngleInRadians );
        }
    }
}
