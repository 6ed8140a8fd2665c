/*
 * ResistorBase draws a 12 by 4 two-terminal resistor either as a filled rectangle or, when
 * UseIEEESymbol is set, as a zigzag. Each subclass draws that body and then adds a marker: an
 * arrow across it, a double arrow beside it, a bent line, or a wiper arrow with its own port.
 */
using Belrelio.Diagrams.FlowCharts.Decorators.Annotations;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    public abstract class ResistorBase : CircuitLinearElement
    {
        public static readonly AutomatedPropertyKey UseIEEESymbolPropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        public bool UseIEEESymbol
        {
            get { return (bool)GetValue(UseIEEESymbolPropertyKey); }
            set { SetValue(UseIEEESymbolPropertyKey, value); }
        }

        protected override Vector2D ElementSize
        {
            get { return new Vector2D(12, 4); }
        }

        /// <summary>
        /// Builds steps+2 points: the start and end on the axis, with `steps` peaks between them.
        /// Each peak is centred in a slice 2*step wide, and the heights alternate between -width/2
        /// (odd i) and +width/2 (even i). For -5..5 with 6 steps, step = 10/6/2 ≈ 0.83, so the
        /// peaks fall at x ≈ -4.17, -2.5, …, 4.17 with y = -2, 2, -2, and so on.
        /// </summary>
        private void DrawRoll(IDrawingContext context, double start, double end, Drawing.Pen pen, double width, int steps = 6)
        {
            double step = (end - start)/steps/2;
            var points = new Vector2D[steps + 2];
            points[0] = P(start, 0);
            for (int i = 1; i <= steps; i++)
            {
                points[i] = P(start + step + step*2*(i - 1), width/2*(1 - 2*(i%2)));
            }
            points[steps + 1] = P(end, 0);
            context.DrawPolyline(points, pen);
        }

        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            if (UseIEEESymbol)
            {
                // A width of 4 matches the element height, so the zigzag peaks reach y=±2, the
                // same as the rectangle's edges.
                DrawRoll(context, -5, 5, pen, 4);
            }
            else
            {
                context.DrawPolygon(new[] { P(-5, 2), P(5, 2), P(5, -2), P(-5, -2) }, Fill, pen);
            }
            // The body spans x=-5..5 in both styles, so one-unit leads join it to the edges at ±6.
            context.DrawLine(P(-6, 0), P(-5, 0), pen);
            context.DrawLine(P(6, 0), P(5, 0), pen);
        }
    }

    [StoredClass("Circuits.Resistor")]
    public class Resistor : ResistorBase
    {
        
    }

    [StoredClass("Circuits.VariableResistor")]
    public class VariableResistor : ResistorBase
    {
        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            base.DrawElement(context, pen);
            // The arrow runs diagonally from (-5,5) to (5,-5), extending beyond the 4-unit body
            // height.
            DrawArrow(context, P(-5, 5), P(5, -5), pen, 3, 0.3141592653589793);
        }
    }

    [StoredClass("Circuits.PhotoResistor")]
    public class PhotoResistor : ResistorBase
    {
        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            base.DrawElement(context, pen);
            var pos = new Vector2D(5, -5);
            // Centred at (5,-5), above the right end, the double arrow runs from pos+(1.5,-1.5) to
            // pos+(-1.5,1.5), i.e. from (6.5,-6.5) to (3.5,-3.5). These points are mapped through
            // PS and sized by SizeStep.
            DrawDArrow(context, PS(pos + new Vector2D(1.5, -1.5)), PS(pos + new Vector2D(-1.5, 1.5)), SizeStep, pen);
        }
    }

    [StoredClass("Circuits.Thermistor")]
    public class Thermistor : ResistorBase
    {
        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            base.DrawElement(context, pen);
            // The line rises from (-5,5) to (5,-5) and has a short horizontal foot extending left
            // to x=-6.5.
            context.DrawPolyline(new[] { P(-6.5, 5), P(-5, 5), P(5, -5) }, pen);
        }
    }

    [StoredClass("Circuits.Potentiometer")]
    public class Potentiometer : ResistorBase
    {
        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            base.DrawElement(context, pen);
            // The arrow runs from y=-6 down to the body's top edge at y=-2.
            DrawArrow(context, P(0, -6), P(0, -2), pen, 3, 0.3141592653589793);
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // The extra port sits at the arrow's tail (0,-6) and faces 270, which gives the wiper
            // a connection point.
            RegisterPort(out2PortName, new Vector2D(0, -6), 270);
        }
    }
}
