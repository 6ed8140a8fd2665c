/*
 * After the base drop, sets a dropped uneven aligned dimension's size difference equal to its
 * callout size and its callout width to half the start-to-end length.
 */
namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;

  [Initializer(typeof(FloorPlanLinearUnevenAlignedDimension))]
  public class FloorPlanUnevenAlignedDimensionInitializer : Initializer<FloorPlanLinearUnevenAlignedDimension>
  {
    public override void Drop(FloorPlanLinearUnevenAlignedDimension element, Vector2D point)
    {
      base.Drop(element, point);
      element.CalloutSizeDifference = element.CalloutSize * 1.0;
      // Ends 160 apart give width 80.
      element.CalloutWidth = (element.StartPoint - element.EndPoint).Length / 2.0;
    }
  }
}
