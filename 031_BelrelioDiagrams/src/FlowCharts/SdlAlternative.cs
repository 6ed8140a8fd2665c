/*
 * Draws a triangle with its apex at the top centre and its base along the bottom edge. It adds
 * left and right ports at the two bottom corners, facing 180 and 0 degrees.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Sdl.Alternative")]
    public class SdlAlternative:TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawPolygon(context, new [] { Size.MultiplyComponents(0.5, 0), Size, Size.MultiplyComponents(0, 1)});
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // The inherited ports are registered first; these two are added after them.
            RegisterPort(leftPortName, () => Size.MultiplyComponents(new Vector2D(0, 1)), 180);
            RegisterPort(rightPortName, () => Size.MultiplyComponents(new Vector2D(1, 1)), 0);
        }
    }
}
