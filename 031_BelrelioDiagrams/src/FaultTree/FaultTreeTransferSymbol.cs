/*
 * Draws a transfer symbol as a triangle with its apex at the top centre and its base along the
 * bottom edge.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FaultTree
{
    [Serialization.StoredClass("FaultTree.TransferSymbol")]
    public class FaultTreeTransferSymbol : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawPolygon(context,
                Size.MultiplyComponents(0.5, 0),
                Size.MultiplyComponents(1, 1),
                Size.MultiplyComponents(0, 1));
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();

            // The ports are the triangle's two base corners and its base midpoint, so 80×60 gives
            // (0,60), (80,60) and (40,60).
            RegisterPort(leftPortName, () => Size.MultiplyComponents(new Vector2D(0, 1)), 90);
            RegisterPort(rightPortName, () => Size.MultiplyComponents(new Vector2D(1, 1)), 90);
            RegisterPort(bottomPortName, () => Size.MultiplyComponents(new Vector2D(0.5, 1)), 90);
        }
    }
}
