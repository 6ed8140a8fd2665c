/*
 * Draws a rectangle over the top-left 80% of the bounds plus an arrow polygon along its
 * lower-right that points to the right edge at 60% of the height.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("Epc.ProcessPath")]
    public class EpcProcessPath : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size * 0.8);
            this.DrawPolygon(context,
                Size.MultiplyComponents(0.2, 0.8),
                Size.MultiplyComponents(0.3, 1),
                Size.MultiplyComponents(0.8, 1),
                Size.MultiplyComponents(1, 0.6),
                Size.MultiplyComponents(0.8, 0.2),
                Size.MultiplyComponents(0.8, 0.8));
        }
        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // The right port is the arrow tip, for example (100,48) for 100×80, with 0 passed as
            // the third argument.
            RegisterPort(rightPortName, () => Size.MultiplyComponents(new Vector2D(1 / 1.0, 0.6 / 1)), 0);
        }
    }
}
