/*
 * Lays out a dropped linear dimension around the drop point.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [Initializer(typeof(FloorPlanLinearDimensionBase))]
    public class FloorPlanLinearDimensionBaseInitializer : Initializer<FloorPlanLinearDimensionBase>
    {
        public override void Drop(FloorPlanLinearDimensionBase element, Vector2D point)
        {
            // The direction is read before base.Drop, and the new ends keep it.
            double angle = (element.StartPoint - element.EndPoint).Angle;
            base.Drop(element, point);
            // The ends sit 80 units on either side of the drop point, making a 160-unit dimension.
            element.StartPoint = point + Vector2D.FromPolar(80, angle);
            element.EndPoint = point - Vector2D.FromPolar(80, angle);
            element.CalloutSize = 40;
            // The text is offset 10 units along the callout direction.
            element.TextDisplacement = Vector2D.FromPolar(10,element.CalloutAngleInRadians);
        }
    }
}
