/*
 * Draws an exclusive-OR gate as a pointed arch plus a separate curved base, and places its ports
 * on the bottom edge.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FaultTree
{
    [Serialization.StoredClass("FaultTree.ExclusiveOrGate")]
    public class FaultTreeExclusiveOrGate : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            // Two quadratic Béziers run from the bottom-left to the top centre and on down to the
            // bottom-right, with control points at mid-height on the sides.
            DrawingPathGeometry geometry = new DrawingPathGeometry(Size.MultiplyComponents(0, 1), true, true);
            geometry.AddQuadraticBezier(Size.MultiplyComponents(0, 0.5), Size.MultiplyComponents(0.5, 0));
            geometry.AddQuadraticBezier(Size.MultiplyComponents(1, 0.5), Size.MultiplyComponents(1, 1));
            this.DrawGeometry(context, geometry);
            // Base curve with its control point at 0.7 of the height; at its midpoint it reaches
            // 0.25·1 + 0.5·0.7 + 0.25·1 = 0.85 of the height, which is 51 when the shape is 60
            // high.
            this.DrawQuadraticBezier(context,
                Size.MultiplyComponents(0, 1),
                Size.MultiplyComponents(0.5, 0.7),
                Size.MultiplyComponents(1, 1));
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();

            // The ports are the bottom corners and the bottom centre, computed from Size each time
            // a lambda runs.
            RegisterPort(leftPortName, () => Size.MultiplyComponents(new Vector2D(0, 1)), 90);
            RegisterPort(rightPortName, () => Size.MultiplyComponents(new Vector2D(1, 1)), 90);
            RegisterPort(bottomPortName, () => Size.MultiplyComponents(new Vector2D(0.5, 1)), 90);
        }
    }
}
