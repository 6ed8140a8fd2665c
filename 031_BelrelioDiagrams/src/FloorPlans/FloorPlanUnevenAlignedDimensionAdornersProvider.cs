/*
 * Adds one handle for an uneven aligned dimension, at the right start of its callout. Dragging it
 * sets both CalloutWidth and CalloutSizeDifference from the dragged point.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanLinearUnevenAlignedDimension))]
    public class FloorPlanUnevenAlignedDimensionAdornersProvider : AdornersProvider<FloorPlanLinearUnevenAlignedDimension>
    {
        public override void GetAdorners(FloorPlanLinearUnevenAlignedDimension element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetRightStartControlPoint, SetRightStartControlPoint, "StartPoint,EndPoint,CalloutSize,CalloutSizeDifference,CalloutWidth");
        }

        public Vector2D GetRightStartControlPoint(FloorPlanLinearUnevenAlignedDimension element)
        {
            return element.RightStartCalloutPoint;
        }
        public void SetRightStartControlPoint(FloorPlanLinearUnevenAlignedDimension element, Vector2D value)
        {
            // CalloutWidth is the projection of the point's offset from StartPoint onto a unit
            // vector a quarter turn from the callout angle.
            element.CalloutWidth = Vector2D.DotProduct(value - element.StartPoint,
                Vector2D.FromPolar(1, element.CalloutAngleInRadians + Math.PI / 2));
            // The difference is the point's signed distance from the EndPoint-to-StartPoint line,
            // so which side of the line the handle is on sets its sign.
            element.CalloutSizeDifference = GeometryUtilities.GetOrientedDistanceToLine(value, element.EndPoint, element.StartPoint);
        }
    }
}
