/*
 * Provides a draggable handle that sets Angle3 on a pie-chart mockup. The handle sits on the
 * largest circle centered in the element. Dragging converts the point to internal coordinates and
 * stores the angle of its offset from the center.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(MockupPieChart3))]
    public class MockupPieChart3AdornersProvider : AdornersProvider<MockupPieChart3>
    {
        public override void GetAdorners(MockupPieChart3 element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            this.AddAdornerPoint(adorners, element, this.GetAngle3ControlPoint, this.SetAngle3ControlPoint, "Location,Size,Rotation,Angle3");
        }

        public Vector2D GetAngle3ControlPoint(MockupPieChart3 element)
        {
            var size = element.Size;
            // The radius is half the smaller side, so a 200×100 element gives 50 and the handle
            // stays inside the shape.
            double minSize = Math.Min(size.X, element.Size.Y) / 2;
            return element.ToExternalCoords(element.Size / 2 + Vector2D.FromPolar(minSize, element.Angle3));
        }

        public void SetAngle3ControlPoint(MockupPieChart3 element, Vector2D value)
        {
            // If the width or height is below 1e-09, the drag is ignored and Angle3 keeps its
            // value.
            if ((element.Size.X < 1e-09) || (element.Size.Y < 1e-09))
                return;

            // Only the direction from the center is kept, and the distance of the dragged point is
            // discarded.
            element.Angle3 = (element.ToInternalCoords(value) - element.Size / 2).Angle;
        }
    }
}
