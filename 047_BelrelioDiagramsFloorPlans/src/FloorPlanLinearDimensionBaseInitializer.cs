/*
 * Sets default geometry when a linear dimension is dropped: a 160-unit segment centred on the drop
 * point in the element's previous direction, a callout size of 40, and a label 10 units along the
 * callout angle.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [Initializer(typeof(FloorPlanLinearDimensionBase))]
    public class FloorPlanLinearDimensionBaseInitializer : Initializer<FloorPlanLinearDimensionBase>
    {
        public override void Drop(FloorPlanLinearDimensionBase element, Vector2D point)
        {
            // The direction is read from the points before base.Drop runs; e.g. an angle of 0 puts
            // StartPoint at point + (80,0).
            var paramAngle = (element.StartPoint - element.EndPoint).Angle;
            base.Drop(element, point);
            element.StartPoint = point + Vector2D.FromPolar(80, paramAngle);
            element.EndPoint = point - Vector2D.FromPolar(80, paramAngle);
            element.CalloutSize = 40;
            element.TextDisplacement = Vector2D.FromPolar(10, element.CalloutAngleInRadians);
        }
    }
}
