/*
 * On drop, centres a 160-unit radius dimension on the drop point in the element's previous
 * direction, with a 40-unit callout.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [Initializer(typeof(FloorPlanRadiusDimension))]
    public class FloorPlanRadiusDimensionInitializer : Initializer<FloorPlanRadiusDimension>
    {
        public override void Drop(FloorPlanRadiusDimension element, Vector2D point)
        {
            var paramAngle = (element.StartPoint - element.EndPoint).Angle;
            base.Drop(element, point);
            element.StartPoint = point + Vector2D.FromPolar(80, paramAngle);
            element.EndPoint = point - Vector2D.FromPolar(80, paramAngle);
            // The callout is a quarter turn from the segment direction; e.g. an angle of 0 gives
            // (0, 40).
            element.CalloutVector = Vector2D.FromPolar(40, paramAngle + System.Math.PI / 2);
        }
    }
}
