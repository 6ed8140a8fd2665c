/*
 * TransistorBase adds the ShowEnvelope and IsPNP flags. Transistor registers three ports and draws
 * a bipolar transistor in a 12 by 12 element: a base lead and bar, two diagonals to vertical
 * leads, and an arrow on one diagonal whose direction IsPNP sets. FlipElement mirrors which
 * diagonal carries the arrow.
 */
using System;
using Belrelio.Diagrams.FlowCharts.Decorators.Annotations;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    public abstract class TransistorBase : CircuitElementBase
    {
        public static readonly AutomatedPropertyKey ShowEnvelopePropertyKey = new AutomatedPropertyKey();
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = true, IsNotNull = true)]
        public bool ShowEnvelope
        {
            get { return (bool)GetValue(ShowEnvelopePropertyKey); }
            set { SetValue(ShowEnvelopePropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey IsPNPPropertyKey = new AutomatedPropertyKey();
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        public bool IsPNP
        {
            get { return (bool)GetValue(IsPNPPropertyKey); }
            set { SetValue(IsPNPPropertyKey, value); }
        }
    }

    [StoredClass("Circuits.Transistor")]
    public class Transistor : TransistorBase
    {
        protected const string aPortName = "a";
        protected const string bPortName = "b";
        protected const string cPortName = "c";

        protected override void RegisterPorts()
        {
            // Port a is at the left edge (-6,0); b and c are at the top and bottom edges at x=2,
            // facing 270 and 90.
            int c = 2;
            base.RegisterPorts();
            RegisterPort(aPortName, new Vector2D(-6, 0), 180);
            RegisterPort(bPortName, new Vector2D(c, -6), 270);
            RegisterPort(cPortName, new Vector2D(c, 6), 90);
        }

        protected override Vector2D ElementSize
        {
            get { return new Vector2D(12, 12); }
        }

        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            if (ShowEnvelope)
            {
                // The radius of 5 matches the circle on which the point (x, y) below lies.
                DrawEnvelope(context, 5, pen, Fill);
            }
            const double k = 0.41151685;
            // x comes to about 2.0 and y to about 4.58. The vertical leads from the edges at y=±6
            // therefore line up with the b and c ports at x=2 and end on the radius-5 circle.
            double x = 5 * Math.Sin(k);
            double y = 5 * Math.Cos(k);

            // flip is 1 by default and -1 when FlipElement is set; multiplying y by it swaps the
            // plain and arrowed diagonals between top and bottom.
            int flip = FlipElement ? -1 : 1;
            context.DrawLine(P(-6, 0), P(-2, 0), pen);
            context.DrawLine(P(-2, -2), P(-2, 2), pen);
            // The plain diagonal runs from the bar at y=-flip to the end of the top vertical lead
            // (bottom when flipped).
            context.DrawLine(P(-2, -flip), P(x, -y*flip), pen);
            context.DrawLine(P(x, -6), P(x, -y), pen);
            context.DrawLine(P(x, 6), P(x, y), pen);
            if (IsPNP)
            {
                // The PNP arrow runs from the lead end toward the bar. The NPN branch uses the
                // same two points in reverse order, so only the arrow's direction changes.
                DrawArrow(context, P(x, y*flip), P(-2, flip), pen, 3, 0.3141592653589793);        
            }
            else
            {
                DrawArrow(context, P(-2, flip), P(x, y * flip), pen, 3, 0.3141592653589793);
            }
        }
    }
}
