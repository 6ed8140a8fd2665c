/*
 * Lays out a dropped radius dimension centered on the drop point.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [Initializer(typeof(FloorPlanRadiusDimension))]
    public class FloorPlanRadiusDimensionInitializer : Initializer<FloorPlanRadiusDimension>
    {
        public override void Drop(FloorPlanRadiusDimension element, Vector2D point)
        {
            // Read before base.Drop, so the new ends keep the earlier direction.
            double angle = (element.StartPoint - element.EndPoint).Angle;
            base.Drop(element, point);
            element.StartPoint = point + Vector2D.FromPolar(80, angle);
            element.EndPoint = point - Vector2D.FromPolar(80, angle);
            // The callout is 40 units long and perpendicular to the dimension line (angle plus a
            // quarter turn).
            element.CalloutVector = Vector2D.FromPolar(40, angle + Math.PI / 2);
        }
    }
}
