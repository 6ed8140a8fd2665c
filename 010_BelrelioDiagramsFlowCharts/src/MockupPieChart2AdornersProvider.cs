/*
 * Supplies two drag handles that edit Angle1 and Angle2 of a pie chart mockup. Each handle sits on
 * the circle centred in the element's box, with a radius of half its smaller side. A drag converts
 * the pointer back to internal coordinates and keeps only its direction from the centre as the new
 * angle.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(Belrelio.Diagrams.FlowCharts.MockupPieChart2))]
    public class MockupPieChart2AdornersProvider : AdornersProvider<Belrelio.Diagrams.FlowCharts.MockupPieChart2>
    {
        public override void GetAdorners(Belrelio.Diagrams.FlowCharts.MockupPieChart2 element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, this.GetAngle1ControlPoint, this.SetAngle1ControlPoint, "Location,Size,Rotation,Angle1");
            this.AddAdornerPoint(adorners, element, this.GetAngle2ControlPoint, this.SetAngle2ControlPoint, "Location,Size,Rotation,Angle2");
        }
        public Vector2D GetAngle1ControlPoint(Belrelio.Diagrams.FlowCharts.MockupPieChart2 element)
        {
            // For Size (100, 60), r = min(100, 60) / 2 = 30 around the centre (50, 30), so the
            // handle stays on the inscribed circle even when the box is not square.
            var r = Math.Min(element.Size.X, element.Size.Y) / 2.0;
            return element.ToExternalCoords((element.Size / 2.0) + Vector2D.FromPolar(r, element.Angle1));
        }
        public void SetAngle1ControlPoint(Belrelio.Diagrams.FlowCharts.MockupPieChart2 element, Vector2D value)
        {
            // If either side is below 1e-9, the drag is ignored and the angle is kept. Distance
            // does not matter, so every point on the same ray from the centre gives the same
            // angle.
            if (element.Size.X < 1e-9 || element.Size.Y < 1e-9)
                return;
            element.Angle1 = (element.ToInternalCoords(value) - (element.Size / 2.0)).Angle;
        }
        public Vector2D GetAngle2ControlPoint(Belrelio.Diagrams.FlowCharts.MockupPieChart2 element)
        {
            var r = Math.Min(element.Size.X, element.Size.Y) / 2.0;
            return element.ToExternalCoords((element.Size / 2.0) + Vector2D.FromPolar(r, element.Angle2));
        }
        public void SetAngle2ControlPoint(Belrelio.Diagrams.FlowCharts.MockupPieChart2 element, Vector2D value)
        {
            if (element.Size.X < 1e-9 || element.Size.Y < 1e-9)
                return;
            element.Angle2 = (element.ToInternalCoords(value) - (element.Size / 2.0)).Angle;
        }
    }
}
