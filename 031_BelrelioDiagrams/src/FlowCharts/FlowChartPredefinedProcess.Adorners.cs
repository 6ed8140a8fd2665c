/*
 * Adds one handle to a predefined-process shape that edits AbsoluteP1 by dragging horizontally.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(FlowChartPredefinedProcess))]
    public class FlowChartPredefinedProcessAdornersProvider : AdornersProvider<FlowChartPredefinedProcess>
    {
        public override void GetAdorners(FlowChartPredefinedProcess element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetP1ControlPoint, SetP1ControlPoint, "Location,Size,Rotation," + nameof(FlowChartPredefinedProcess.P1));

        }



        public Vector2D GetP1ControlPoint(FlowChartPredefinedProcess element)
        {
            // The handle sits at internal x = AbsoluteP1 and y = Size.Y, then is mapped out
            // through the element's transform.
            return element.ToExternalCoords(new Vector2D(element.AbsoluteP1, element.Size.Y));
        }

        public void SetP1ControlPoint(FlowChartPredefinedProcess element, Vector2D value)
        {
            // Only the internal X of the dragged point is kept, so vertical movement has no effect
            // and the handle stays at height Size.Y.
            element.AbsoluteP1 = element.ToInternalCoords(value).X;
        }

    }
}
