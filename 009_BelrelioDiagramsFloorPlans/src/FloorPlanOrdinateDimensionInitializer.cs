/*
 * Centres a dropped ordinate dimension on the drop point along its earlier direction, with ends 80
 * units either side.
 */
namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;

  [Initializer(typeof(FloorPlanOrdinateDimension))]
  public class FloorPlanOrdinateDimensionInitializer : Initializer<FloorPlanOrdinateDimension>
  {
    public override void Drop(FloorPlanOrdinateDimension element, Vector2D point)
    {
      double a = (element.StartPoint - element.EndPoint).Angle;
      base.Drop(element, point);
      element.StartPoint = point + Vector2D.FromPolar(80, a);
      element.EndPoint = point - Vector2D.FromPolar(80, a);
      // The callout size is negative here, where the linear initializer uses +40.
      element.CalloutSize = -40;
    }
  }
}
