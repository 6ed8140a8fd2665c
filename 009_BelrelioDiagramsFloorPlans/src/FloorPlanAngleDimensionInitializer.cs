/*
 * Places a dropped angle dimension centred on the drop point along its earlier start-to-end
 * direction, with a 90 degree angle and callout size 100.
 */
namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;

  [Initializer(typeof(FloorPlanAngleDimension))]
  public class FloorPlanAngleDimensionInitializer : Initializer<FloorPlanAngleDimension>
  {
    public override void Drop(FloorPlanAngleDimension element, Vector2D point)
    {
      // Read before base.Drop, so the direction used is the one the element had on entry; the ends
      // then sit 80 units either side of the drop point, 160 apart.
      double a = (element.StartPoint - element.EndPoint).Angle;
      base.Drop(element, point);
      element.StartPoint = point + Vector2D.FromPolar(80, a);
      element.EndPoint = point - Vector2D.FromPolar(80, a);
      element.Angle = 90;
      element.CalloutSize = 100;
    }
  }
}
