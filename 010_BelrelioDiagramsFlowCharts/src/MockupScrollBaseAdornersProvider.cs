/*
 * Adds one drag handle that edits the ControlPoint of a scroll bar mockup, after the base
 * provider's handles. The getter maps the stored point to external coordinates and the setter maps
 * the dragged point back. ControlPoint therefore always holds internal coordinates.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(Belrelio.Diagrams.FlowCharts.MockupScrollBase))]
    public class MockupScrollBaseAdornersProvider : AdornersProvider<Belrelio.Diagrams.FlowCharts.MockupScrollBase>
    {
        public override void GetAdorners(Belrelio.Diagrams.FlowCharts.MockupScrollBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, this.GetControlPoint, this.SetControlPoint, "Location,Size,Rotation,Position");
        }
        public Vector2D GetControlPoint(Belrelio.Diagrams.FlowCharts.MockupScrollBase element)
        {
            return element.ToExternalCoords(element.ControlPoint);
        }
        public void SetControlPoint(Belrelio.Diagrams.FlowCharts.MockupScrollBase element, Vector2D value)
        {
            element.ControlPoint = element.ToInternalCoords(value);
        }
    }
}
