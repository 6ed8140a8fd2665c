/*
 * Draws a UML signal receipt as a rectangle with a V-shaped notch cut into its right side, and
 * places the right port at the tip of the notch.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.SignalReceipt")]
    public class UmlSignalReceipt : TextBlockBase
    {
        protected double RelativeDisplacement => 0.20d;
        protected override void DrawContent(IDrawingContext context)
        {
            DrawingExtensions.DrawPolygon(this, context, new Vector2D[]
            {
                Vector2D.Empty,
                Size.MultiplyComponents(1d, 0),
                Size.MultiplyComponents((1d - RelativeDisplacement), 0.5d),
                Size.MultiplyComponents(1d, 1d),
                Size.MultiplyComponents(0d, 1d)
            });
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Size (100, 50) puts the port at (80, 25), 20% in from the right edge.
            RegisterPort(rightPortName, () => Size.MultiplyComponents((1d - RelativeDisplacement), 0.5d), 0);
        }
    }
}
