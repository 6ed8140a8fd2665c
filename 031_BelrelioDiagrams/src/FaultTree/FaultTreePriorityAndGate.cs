/*
 * Draws a priority AND gate as the AND dome with an added horizontal bar near the base, and places
 * ports on the bottom edge.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FaultTree
{
    [Serialization.StoredClass("FaultTree.PriorityAndGate")]
    public class FaultTreePriorityAndGate : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            // Outline from bottom-left up to mid-height, then over the top via two Béziers
            // controlled by the top corners, then down to the bottom-right.
            DrawingPathGeometry geometry = new DrawingPathGeometry(Size.MultiplyComponents(0, 1), true, true);
            geometry.AddLine(Size.MultiplyComponents(0, 0.5));
            geometry.AddQuadraticBezier(Size.MultiplyComponents(0, 0), Size.MultiplyComponents(0.5, 0));
            geometry.AddQuadraticBezier(Size.MultiplyComponents(1, 0), Size.MultiplyComponents(1, 0.5));
            geometry.AddLine(Size.MultiplyComponents(1, 1));
            this.DrawGeometry(context, geometry);
            // The bar spans the full width at 11/12 of the height, so a shape 60 high gets it at y
            // 55, 5 above the base.
            this.DrawLine(context, Size.MultiplyComponents(0, 11.0 / 12), Size.MultiplyComponents(1, 11.0 / 12));
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();

            // The ports are the bottom corners and the bottom centre, read from Size whenever a
            // lambda is invoked.
            RegisterPort(leftPortName, () => Size.MultiplyComponents(new Vector2D(0, 1)), 90);
            RegisterPort(rightPortName, () => Size.MultiplyComponents(new Vector2D(1, 1)), 90);
            RegisterPort(bottomPortName, () => Size.MultiplyComponents(new Vector2D(0.5, 1)), 90);
        }
    }
}
