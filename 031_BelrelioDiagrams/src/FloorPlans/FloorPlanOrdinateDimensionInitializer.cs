/*
 * Lays out a dropped ordinate dimension 160 units long, centered on the drop point, keeping the
 * direction the element had before base.Drop.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [Initializer(typeof(FloorPlanOrdinateDimension))]
    public class FloorPlanOrdinateDimensionInitializer : Initializer<FloorPlanOrdinateDimension>
    {
        public override void Drop(FloorPlanOrdinateDimension element, Vector2D point)
        {
            double angle = (element.StartPoint - element.EndPoint).Angle;
            base.Drop(element, point);
            element.StartPoint = point + Vector2D.FromPolar(80, angle);
            element.EndPoint = point - Vector2D.FromPolar(80, angle);
            // A negative callout size, unlike the linear initializer's 40.
            element.CalloutSize = -40;
        }
    }
}
