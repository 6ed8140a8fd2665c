/*
 * Adds one draggable point to scroll mockups. The point moves the element's ControlPoint, which is
 * held in the element's internal coordinates.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Adorners provider for scroll mockups
    /// </summary>
    [AdornersProvider(typeof(MockupScrollBase))]
    public class MockupScrollBaseAdornersProvider : AdornersProvider<MockupScrollBase>
    {
        public override void GetAdorners(MockupScrollBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // Only Position is named among the element's own properties in the list, although the
            // setter assigns ControlPoint.
            this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation," + nameof(MockupScrollBase.Position));
        }

        public Vector2D GetControlPoint(MockupScrollBase element)
        {
            // ControlPoint is stored in internal coordinates and mapped to external ones for
            // display.
            return element.ToExternalCoords(element.ControlPoint);            
        }

        public void SetControlPoint(MockupScrollBase element, Vector2D value)
        {
            // Maps the dragged external point back into internal coordinates before storing it,
            // the inverse of the getter.
            element.ControlPoint = element.ToInternalCoords(value);
        }
    }
}
