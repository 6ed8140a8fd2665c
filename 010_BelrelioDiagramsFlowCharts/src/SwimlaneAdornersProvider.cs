/*
 * Adds a handle on the inner edge of a swimlane's header; dragging it resizes the header. The
 * handle's position comes from AbsoluteHeaderSize, and the setter writes that size back from the
 * dragged point.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(Belrelio.Diagrams.FlowCharts.Swimlane))]
    public class SwimlaneAdornersProvider : AdornersProvider<Belrelio.Diagrams.FlowCharts.Swimlane>
    {
        public override void GetAdorners(Belrelio.Diagrams.FlowCharts.Swimlane element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.Add(new DelegatePointAdorner(Container, element, () => GetHeaderControlPoint(element), (Vector2D value) => SetHeaderControlPoint(element, value), true, PointAdornerStyle.LineStyle, true, null));
        }
        public Vector2D GetHeaderControlPoint(Belrelio.Diagrams.FlowCharts.Swimlane element)
        {
            // Horizontal lanes measure the header along Y. Size (400, 200) with a header of 60
            // puts the handle at internal (200, 60). Dragging it to (150, 80) sets the header to
            // 80, and the X part is ignored.
            if (element.Orientation == SwimlaneOrientation.Horizontal)
                return element.ToExternalCoords(new Vector2D(element.Size.X / 2.0, element.AbsoluteHeaderSize));
            else
                return element.ToExternalCoords(new Vector2D(element.AbsoluteHeaderSize, element.Size.Y / 2.0));
        }
        public void SetHeaderControlPoint(Belrelio.Diagrams.FlowCharts.Swimlane element, Vector2D value)
        {
            var point = element.ToInternalCoords(value);
            element.AbsoluteHeaderSize = element.Orientation == SwimlaneOrientation.Horizontal ? point.Y : point.X;
        }
    }
}
