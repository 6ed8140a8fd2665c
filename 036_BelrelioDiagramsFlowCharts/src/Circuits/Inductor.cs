/*
 * Draws an inductor as a row of TurnCount arcs between two straight leads, with a diagonal arrow
 * added when IsVariable is set. ElementSize grows with TurnCount, and the in and out ports are
 * placed at ±ElementSize.X/2 by lambdas, so the ports and the drawing both follow a changed turn
 * count. That is why TurnCount carries UpdatesLayout as well as UpdatesVisuals.
 */
using Belrelio.Diagrams.FlowCharts.Decorators.Annotations;
using Belrelio.Diagrams.FlowCharts.Layout;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.Inductor")]
    public class Inductor : CircuitLinearElement
    {
        public static readonly AutomatedPropertyKey IsVariablePropertyKey = new AutomatedPropertyKey();
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        public bool IsVariable
        {
            get { return (bool)GetValue(IsVariablePropertyKey); }
            set { SetValue(IsVariablePropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey TurnCountPropertyKey = new AutomatedPropertyKey();
        [UpdatesLayout]
        [AutomatedProperty(DefaultValue = 3, IsNotNull = true)]
        [UpdatesVisuals]
        public int TurnCount
        {
            get { return (int)GetValue(TurnCountPropertyKey); }
            set { SetValue(TurnCountPropertyKey, value); }
        }

        protected override void RegisterPorts()
        {
            // Port positions and directions are lambdas evaluated on use, so they track later
            // TurnCount and Rotation changes. The in port faces Rotation+180 (outward to the left)
            // and the out port faces Rotation.
            RegisterPort(new PointPort(this, inPortName, () => P(new Vector2D(-ElementSize.X/2, 0)), () => Rotation+180));
            RegisterPort(new PointPort(this, outPortName, () => P(new Vector2D(ElementSize.X/2, 0)), () => Rotation+0));
        }

        protected override Vector2D ElementSize
        {
            // Four units per turn plus two units of lead on each side: the default 3 turns give a
            // width of 16, which puts the ports at x=±8.
            get { return new Vector2D(4*TurnCount+4, 8); }
        }

        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            // With 3 turns, integer math gives w1 = 12/2 = 6 and w2 = 8, so the coil spans -6..6.
            // For any count, w2 equals ElementSize.X/2 = 2*TurnCount+2, so the leads end at the
            // ports.
            int w1 = 4 * TurnCount/2;
            int w2 = w1 + 2;
            var geometry = new DrawingPathGeometry(P(-w2, 0), false, false);
            geometry.AddLine(P(-w1, 0));
            for (int i = 0; i < TurnCount; i++)
            {
                // Each arc ends 4 units right of the previous one, so after TurnCount arcs the
                // path is at -w1+4*TurnCount = w1, where the right lead starts.
                geometry.AddArc(new Vector2D(2, 4)*SizeStep, Rotation, true, DrawingSweepDirection.Clockwise, P(-w1 + (i + 1)*4, 0));
            }
            geometry.AddLine(P(w2, 0));
            context.DrawGeometry(geometry, null, pen);
            if (IsVariable)
            {
                DrawArrow(context, P(-6, 4), P(6, - 8), pen, 3, 0.3141592653589793);
            }
        }
    }
}
