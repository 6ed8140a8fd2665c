/*
 * Places a dropped radius dimension centred on the drop point along its earlier direction and
 * starts its callout at right angles to it.
 */
using System;


namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;

  [Initializer(typeof(FloorPlanRadiusDimension))]
  public class FloorPlanRadiusDimensionInitializer : Initializer<FloorPlanRadiusDimension>
  {
    public override void Drop(FloorPlanRadiusDimension element, Vector2D point)
    {
      double a = (element.StartPoint - element.EndPoint).Angle;
      base.Drop(element, point);

      element.StartPoint = point + Vector2D.FromPolar(80, a);
      element.EndPoint = point - Vector2D.FromPolar(80, a);
      // The callout is 40 units long and a quarter turn from the earlier direction; for a of 0 it
      // points at 90 degrees.
      element.CalloutVector = Vector2D.FromPolar(40, a + Math.PI / 2);
    }
  }
}
