/*
 * Adds one drag handle that edits Angle3 of a pie chart mockup, after the base provider's handles.
 * The handle lies on the circle of radius half the smaller side around the box centre. A drag
 * stores the direction from that centre as the new angle.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(Belrelio.Diagrams.FlowCharts.MockupPieChart3))]
    public class MockupPieChart3AdornersProvider : AdornersProvider<Belrelio.Diagrams.FlowCharts.MockupPieChart3>
    {
        public override void GetAdorners(Belrelio.Diagrams.FlowCharts.MockupPieChart3 element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, this.GetAngle3ControlPoint, this.SetAngle3ControlPoint, "Location,Size,Rotation,Angle3");
        }
        public Vector2D GetAngle3ControlPoint(Belrelio.Diagrams.FlowCharts.MockupPieChart3 element)
        {
            var r = Math.Min(element.Size.X, element.Size.Y) / 2.0;
            return element.ToExternalCoords((element.Size / 2.0) + Vector2D.FromPolar(r, element.Angle3));
        }
        public void SetAngle3ControlPoint(Belrelio.Diagrams.FlowCharts.MockupPieChart3 element, Vector2D value)
        {
            // If the width or height is near zero, the update is skipped and Angle3 keeps its old
            // value.
            if (element.Size.X < 1e-9 || element.Size.Y < 1e-9)
                return;
            element.Angle3 = (element.ToInternalCoords(value) - (element.Size / 2.0)).Angle;
        }
    }
}
