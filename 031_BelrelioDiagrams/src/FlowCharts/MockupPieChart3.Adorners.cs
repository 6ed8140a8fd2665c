/*
 * Adds a third angle handle to a pie chart mockup that has Angle3. The handle is placed on the
 * inscribed circle and sets Angle3 from the direction to the centre.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(MockupPieChart3))]
    public class MockupPieChart3AdornersProvider : AdornersProvider<MockupPieChart3>
    {
        public override void GetAdorners(MockupPieChart3 element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetAngle3ControlPoint, SetAngle3ControlPoint, "Location,Size,Rotation,Angle3");
        }

        public Vector2D GetAngle3ControlPoint(MockupPieChart3 element)
        {
            // The circle is centred at Size/2 with radius equal to half the smaller side; a 120×80
            // element gives radius 40.
            var r = Math.Min(element.Size.X, element.Size.Y) / 2;
            return element.ToExternalCoords(element.Size / 2 + Vector2D.FromPolar(r, element.Angle3));
        }

        public void SetAngle3ControlPoint(MockupPieChart3 element, Vector2D value)
        {
            // Skips the update when either side is under 1e-9.
            if (element.Size.X < 1.0E-09 || element.Size.Y < 1.0E-09)
                return;
            // Distance from the centre is dropped, so only the direction changes Angle3.
            element.Angle3 = (element.ToInternalCoords(value) - element.Size / 2).Angle;
        }

    }
}
