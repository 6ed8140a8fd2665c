/*
 * Places a dropped angle dimension so both ends sit 80 units either side of the drop point along
 * the old start-to-end direction, then sets Angle to 90 and CalloutSize to 100.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans;

[Initializer(typeof(FloorPlanAngleDimension))]
public class FloorPlanAngleDimensionInitializer : Initializer<FloorPlanAngleDimension>
{
    public override void Drop(FloorPlanAngleDimension element, Vector2D point)
    {
        // The direction is read before base.Drop. For example, with the start lying right of the
        // end and a drop at (100, 50), StartPoint becomes (180, 50) and EndPoint becomes (20, 50).
        double f = (element.StartPoint - element.EndPoint).Angle;
        base.Drop(element, point);
        element.StartPoint = point + Vector2D.FromPolar(80, f);
        element.EndPoint = point - Vector2D.FromPolar(80, f);
        element.Angle = 90;
        element.CalloutSize = 100;
    }
}
