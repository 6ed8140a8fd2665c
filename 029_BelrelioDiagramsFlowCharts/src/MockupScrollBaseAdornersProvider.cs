/*
 * Adds a draggable adorner for a MockupScrollBase's ControlPoint on top of the base adorners. The
 * getter and setter convert between internal coordinates, where ControlPoint is stored, and
 * external coordinates, where the adorner works.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(MockupScrollBase))]
    public class MockupScrollBaseAdornersProvider : AdornersProvider<MockupScrollBase>
    {
        public override void GetAdorners(MockupScrollBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation,Position");
        }
        public Vector2D GetControlPoint(MockupScrollBase element)
        {
            return element.ToExternalCoords(element.ControlPoint);
        }

        /// <summary>
        /// Inverse of GetControlPoint: a dragged position is mapped back to internal coordinates
        /// before it is stored.
        /// </summary>
        public void SetControlPoint(MockupScrollBase element, Vector2D value)
        {
            element.ControlPoint = element.ToInternalCoords(value);
        }
    }
}
