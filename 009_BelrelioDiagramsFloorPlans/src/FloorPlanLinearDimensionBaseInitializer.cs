/*
 * Centres a dropped linear dimension on the drop point along its earlier direction, with ends 80
 * units either side and callout size 40.
 */
namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;

  [Initializer(typeof(FloorPlanLinearDimensionBase))]
  public class FloorPlanLinearDimensionBaseInitializer : Initializer<FloorPlanLinearDimensionBase>
  {
    public override void Drop(FloorPlanLinearDimensionBase element, Vector2D point)
    {
      double a = (element.StartPoint - element.EndPoint).Angle;
      base.Drop(element, point);

      element.StartPoint = point + Vector2D.FromPolar(80, a);
      element.EndPoint = point - Vector2D.FromPolar(80, a);
      element.CalloutSize = 40;
      // Set last, after the ends and callout size are assigned; the text starts 10 units off along
      // the callout angle.
      element.TextDisplacement = Vector2D.FromPolar(10, element.CalloutAngleInRadians);
    }
  }
}
