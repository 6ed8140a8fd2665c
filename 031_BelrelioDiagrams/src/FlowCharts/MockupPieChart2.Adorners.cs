/*
 * Adds two angle handles to a two-angle pie chart mockup. Each handle rides on the circle
 * inscribed in the element's size. Dragging a handle sets its angle from the direction to the
 * centre.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(MockupPieChart2))]
    public class MockupPieChart2AdornersProvider : AdornersProvider<MockupPieChart2>
    {
        public override void GetAdorners(MockupPieChart2 element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetAngle1ControlPoint, SetAngle1ControlPoint, "Location,Size,Rotation,Angle1");
            this.AddAdornerPoint(adorners, element, GetAngle2ControlPoint, SetAngle2ControlPoint, "Location,Size,Rotation,Angle2");
        }


        /// <summary>
        /// The radius is half the smaller side; size (200, 100) gives radius 50 around centre (100,
        /// 50), so angle 0 puts the handle at (150, 50).
        /// </summary>
        public Vector2D GetAngle1ControlPoint(MockupPieChart2 element)
        {
            var r = Math.Min(element.Size.X, element.Size.Y) / 2;
            return element.ToExternalCoords(element.Size / 2 + Vector2D.FromPolar(r, element.Angle1));
        }

        public void SetAngle1ControlPoint(MockupPieChart2 element, Vector2D value)
        {
            // A width or height below 1e-9 ignores the drag and leaves the angle unchanged.
            if (element.Size.X < 1.0E-09 || element.Size.Y < 1.0E-09)
                return;
            // Only the direction from the centre is kept; the distance is discarded, so the handle
            // returns to the circle when it is next drawn.
            element.Angle1 = (element.ToInternalCoords(value) - element.Size / 2).Angle;

        }


        /// <summary>
        /// Uses the same inscribed-circle placement as the first handle, driven by Angle2.
        /// </summary>
        public Vector2D GetAngle2ControlPoint(MockupPieChart2 element)
        {
            var r = Math.Min(element.Size.X, element.Size.Y) / 2;
            return element.ToExternalCoords(element.Size / 2 + Vector2D.FromPolar(r, element.Angle2));
        }

        public void SetAngle2ControlPoint(MockupPieChart2 element, Vector2D value)
        {
            if (element.Size.X < 1.0E-09 || element.Size.Y < 1.0E-09)
                return;
            // Angle2 is the direction of the dragged point from the size centre in internal
            // coordinates.
            element.Angle2 = (element.ToInternalCoords(value) - element.Size / 2).Angle;

        }
    }
}
