/*
 * Draws operational amplifier symbols as a 24 by 20 triangle with two inputs on the left and an
 * output on the right. OperationalAmplifier uses that shape unchanged, while
 * OperationalAmplifierWithSupply adds two supply ports with leads at the top and bottom. The ins1
 * and ins2 names are declared here but are registered only by the subclass.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    public abstract class OperationalAmplifierBase : CircuitElementBase
    {
        protected const string in1PortName = "in1";
        protected const string in2PortName = "in2";
        protected const string outPortName = "out";
        protected const string ins1PortName = "ins1";
        protected const string ins2PortName = "ins2";

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // in1 is at (-12, 6) and in2 at (-12, -6), so DrawElement marks in2 with the plus sign
            // and in1 with the minus sign.
            RegisterPort(in1PortName, new Vector2D(-ElementSize.X / 2, 6), 180);
            RegisterPort(in2PortName, new Vector2D(-ElementSize.X / 2, -6), 180);
            RegisterPort(outPortName, new Vector2D(ElementSize.X / 2, 0), 0);
        }

        protected override Vector2D ElementSize
        {
            get { return new Vector2D(24, 20); }
        }

        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            // Short leads run from the edges at x=±12 to the triangle at x=±10: at the input
            // heights y=∓6, and at y=0 for the output.
            context.DrawLine(P(-12, -6), P(-10, -6), pen);
            context.DrawLine(P(-12, 6), P(-10, 6), pen);
            context.DrawLine(P(12, 0), P(10, 0), pen);
            context.DrawPolygon(new[] { P(-10, 10), P(-10, -10), P(10, 0) }, Fill, pen);
            // The plus sign goes on the y=-6 input (in2) and the minus sign on the y=6 input
            // (in1), matching the port positions above.
            DrawPlus(context, P(-7, -6), pen);
            DrawMinus(context, P(-7, 6), pen);
        }
    }

    [StoredClass("Circuits.OperationalAmplifier")]
    public class OperationalAmplifier : OperationalAmplifierBase
    {
        
    }

    [StoredClass("Circuits.OperationalAmplifierWithSupply")]
    public class OperationalAmplifierWithSupply : OperationalAmplifierBase
    {
        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // The supply ports sit at the centres of the top and bottom edges, (0,-10) and (0,10),
            // facing 270 and 90.
            RegisterPort(ins1PortName, new Vector2D(0, -ElementSize.Y/2), 270);
            RegisterPort(ins2PortName, new Vector2D(0, ElementSize.Y/2), 90);
        }

        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            base.DrawElement(context, pen);
            // The triangle's slanted sides cross x=0 at y=±5 (halfway from ±10 to 0), so the
            // supply leads run from the edges to those points.
            context.DrawLine(P(0, - 10), P(0, -5), pen);
            context.DrawLine(P(0, 10), P(0, 5), pen);
        }
    }
}
