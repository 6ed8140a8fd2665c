/*
 * Draws a UML lifeline: a header rectangle with a dotted line hanging from the middle of its
 * bottom edge. The bottom port is replaced with a port that spans that line.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.ObjectLifeline")]
    public class UmlObjectLifeline : TextBlockBase
    {
        public static readonly AutomatedPropertyKey LineLengthPropertyKey = new AutomatedPropertyKey(20d);
        private const string outlinePortName = "outline";

        [AutomatedProperty(IsNotNull = false), UpdatesVisuals, UpdateConnections]
        public double LineLength
        {
            get { return (double)GetValue(LineLengthPropertyKey); }
            set { SetValue(LineLengthPropertyKey, value); }
        }

        /// <summary>
        /// Negative lengths are read and stored as 0, so the line never rises into the rectangle.
        /// </summary>
        public double AbsoluteLineLength { get => System.Math.Max(0, LineLength); set => LineLength = System.Math.Max(0, value); }

        public Vector2D LineStart => Size.MultiplyComponents(0.5d, 1d);
        /// <summary>
        /// Size (80, 40) with LineLength 20 gives a line from (40, 40) to (40, 60).
        /// </summary>
        public Vector2D LineEnd => Size.MultiplyComponents(0.5d, 1d) + new Vector2D(0d, AbsoluteLineLength);

        protected override void DrawContent(IDrawingContext context)
        {
            DrawingExtensions.DrawRectangle(this, context, Vector2D.Empty, Size);
            context.DrawLine(LineStart, LineEnd, new Pen(Stroke, StrokeWidth, LinePattern.Dot));
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // The bottom port would sit at LineStart, so it is removed and connectors use the line
            // port instead. That port's end points are converted to external coordinates.
            Ports.Remove(bottomPortName);
            RegisterPort(new LinePort(this, outlinePortName, () => ToExternalCoords(LineStart), () => ToExternalCoords(LineEnd)));
        }
    }
}
