/*
 * Supplies a draggable handle for the P1 value of a predefined-process shape, which is a
 * horizontal offset inside the shape. The getter places P1 on the shape's bottom edge and converts
 * it to external coordinates. The setter converts a dragged point back and keeps only its X.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(FlowChartPredefinedProcess))]
    public class FlowChartPredefinedProcessAdornersProvider : AdornersProvider<FlowChartPredefinedProcess>
    {
            public override void GetAdorners(FlowChartPredefinedProcess element, IList<Adorner> adorners)
            {
                base.GetAdorners(element, adorners);

                // The trigger string names the properties whose change moves this handle.
                this.AddAdornerPoint(adorners, element, this.GetP1ControlPoint, this.SetP1ControlPoint, "Location,Size,Rotation,P1");
            }

            public Vector2D GetP1ControlPoint(FlowChartPredefinedProcess element)
            {
                // Using Size.Y as the Y value puts the handle on the bottom edge before
                // conversion.
                return element.ToExternalCoords(new Vector2D(element.AbsoluteP1, element.Size.Y));
            }

            public void SetP1ControlPoint(FlowChartPredefinedProcess element, Vector2D value)
            {
                // The Y of the dragged point is dropped, so the handle only slides horizontally.
                element.AbsoluteP1 = element.ToInternalCoords(value).X;
            }
    }
}
