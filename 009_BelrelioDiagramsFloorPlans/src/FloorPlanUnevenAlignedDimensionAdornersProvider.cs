/*
 * Adds a handle at the right start of an uneven aligned dimension's callout; dragging it updates
 * two values together, the callout width and the callout size difference.
 */
using System;
using System.Collections.Generic;


namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;
  using Belrelio.Drawing.Connections;

  [AdornersProvider(typeof(FloorPlanLinearUnevenAlignedDimension))]
  public class FloorPlanUnevenAlignedDimensionAdornersProvider : AdornersProvider<FloorPlanLinearUnevenAlignedDimension>
  {
    public override void GetAdorners(FloorPlanLinearUnevenAlignedDimension element, IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);
      this.AddAdornerPoint(adorners, element, this.GetRightStartControlPoint, this.SetRightStartControlPoint, "StartPoint,EndPoint,CalloutSize,CalloutSizeDifference,CalloutWidth");
    }

    public Vector2D GetRightStartControlPoint(FloorPlanLinearUnevenAlignedDimension element)
    {
      return element.RightStartCalloutPoint;
    }

    public void SetRightStartControlPoint(FloorPlanLinearUnevenAlignedDimension element, Vector2D value)
    {
      // Projects the drag offset from StartPoint onto the unit vector a quarter turn from the
      // callout angle; with callout angle 0 that vector is (0,1), so an offset of (3,5) gives
      // width 5.
      element.CalloutWidth = Vector2D.DotProduct(value - element.StartPoint, Vector2D.FromPolar(1, element.CalloutAngleInRadians + Math.PI / 2));
      // This is the signed distance from the point to the line through EndPoint and StartPoint, so
      // its sign follows the side and the order of the two points matters.
      element.CalloutSizeDifference = GeometryUtilities.GetOrientedDistanceToLine(value, element.EndPoint, element.StartPoint);
    }
  }
}
