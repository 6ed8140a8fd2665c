/*
 * Adds a drag handle for uneven aligned dimensions at RightStartCalloutPoint. Dragging it does not
 * set that point directly. The setter turns the dragged position into CalloutWidth and
 * CalloutSizeDifference, from which the element's point follows.
 */
using System;
using System.Collections.Generic;
using Belrelio.Diagrams.FloorPlans.Dimensioning;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans.DesignTime.Dimensioning
{
    [AdornersProvider(typeof(FloorPlanLinearUnevenAlignedDimension))]
    public class FloorPlanUnevenAlignedDimensionAdornersProvider
        : AdornersProvider<FloorPlanLinearUnevenAlignedDimension>
    {
        public override void GetAdorners( FloorPlanLinearUnevenAlignedDimension element, IList<Adorner> adorners )
        {
            base.GetAdorners( element, adorners );
            this.AddAdornerPoint( adorners, element, GetRightStartControlPoint, SetRightStartControlPoint, "StartPoint,EndPoint,CalloutSize,CalloutSizeDifference,CalloutWidth" );
        }

        public Vector2D GetRightStartControlPoint( FloorPlanLinearUnevenAlignedDimension element )
        {
            return element.RightStartCalloutPoint;
        }

        /// <summary>
        /// Width is the projection of the offset from StartPoint onto the unit vector 90° past the
        /// callout angle. Example: callout angle 0, StartPoint (0,0), value (5,3) gives width 3.
        /// </summary>
        public void SetRightStartControlPoint( FloorPlanLinearUnevenAlignedDimension element, Vector2D value )
        {
            element.CalloutWidth = Vector2D.DotProduct( value - element.StartPoint,
                                                        Vector2D.FromPolar( 1, element.CalloutAngleInRadians + Math.PI / 2 ) );
            // Signed distance from the dragged point to the line through EndPoint and StartPoint.
            // Which side counts as positive is decided by GetOrientedDistanceToLine.
            element.CalloutSizeDifference = GeometryUtilities.GetOrientedDistanceToLine( value, element.EndPoint, element.StartPoint );
        }
    }
}
