/*
 * Gives a FlowChartPredefinedProcess one handle for its P1 value. The handle is placed and read in
 * the element's internal coordinate space.
 */
using Belrelio;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(FlowChartPredefinedProcess))]
    public class FlowChartPredefinedProcessAdornersProvider : AdornersProvider<FlowChartPredefinedProcess>
    {
        public override void GetAdorners(FlowChartPredefinedProcess element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.AddAdornerPoint(this, element, GetP1ControlPoint, SetP1ControlPoint, "Location,Size,Rotation,P1");
        }

        #region P1 property

        public Vector2D GetP1ControlPoint(FlowChartPredefinedProcess element)
        {
            // The handle is placed at x = AbsoluteP1 and y = Size.Y in internal coordinates, then
            // mapped to external ones. Rotation and location are therefore followed.
            return element.ToExternalCoords(new Vector2D(element.AbsoluteP1, element.Size.Y));
        }

        public void SetP1ControlPoint(FlowChartPredefinedProcess element, Vector2D value)
        {
            // Only the internal X of the dragged point is kept. Vertical movement is discarded,
            // and the handle snaps back to y = Size.Y.
            element.AbsoluteP1 = element.ToInternalCoords(value).X;
        }

        #endregion
    }
}
