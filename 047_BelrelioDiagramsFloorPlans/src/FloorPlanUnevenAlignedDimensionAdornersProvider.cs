/*
 * Gives uneven aligned dimensions a handle at the right start of the callout. Dragging it does not
 * store the point itself; it sets callout width and size difference instead.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanLinearUnevenAlignedDimension))]
    public class FloorPlanUnevenAlignedDimensionAdornersProvider : AdornersProvider<FloorPlanLinearUnevenAlignedDimension>
    {
        public override void GetAdorners(FloorPlanLinearUnevenAlignedDimension element, System.Collections.Generic.IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.AddAdornerPoint(element, GetRightStartControlPoint, SetRightStartControlPoint, "StartPoint,EndPoint,CalloutSize,CalloutSizeDifference,CalloutWidth");
        }

        public Vector2D GetRightStartControlPoint(FloorPlanLinearUnevenAlignedDimension element)
        {
            return element.RightStartCalloutPoint;
        }

        public void SetRightStartControlPoint(FloorPlanLinearUnevenAlignedDimension element, Vector2D value)
        {
            // Width is the drag offset from StartPoint projected onto the unit vector a quarter
            // turn past the callout angle; e.g. angle 0 and offset (3,4) give 4.
            element.CalloutWidth = Vector2D.DotProduct(value - element.StartPoint, Vector2D.FromPolar(1, element.CalloutAngleInRadians + System.Math.PI / 2));
            // The distance is signed, so which side of the line from EndPoint to StartPoint the
            // point lies on is kept.
            element.CalloutSizeDifference = GeometryUtilities.GetOrientedDistanceToLine(value, element.EndPoint, element.StartPoint);
        }
    }
}
