/*
 * Draws a fault-tree AND gate outline and registers its connection ports against the current Size.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FaultTree
{
    [Serialization.StoredClass("FaultTree.AndGate")]
    public class FaultTreeAndGate : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            // The path starts at the bottom-left, rises to mid-height and curves over the top
            // through two quadratic Béziers whose control points are the top corners, then drops
            // to the bottom-right.
            DrawingPathGeometry geometry = new DrawingPathGeometry(Size.MultiplyComponents(0, 1), true, true);
            geometry.AddLine(Size.MultiplyComponents(0, 0.5));
            geometry.AddQuadraticBezier(Size.MultiplyComponents(0, 0), Size.MultiplyComponents(0.5, 0));
            geometry.AddQuadraticBezier(Size.MultiplyComponents(1, 0), Size.MultiplyComponents(1, 0.5));
            geometry.AddLine(Size.MultiplyComponents(1, 1));
            this.DrawGeometry(context, geometry);
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();

            // Each position is a lambda that reads Size when it is invoked, so the ports follow
            // resizing; for 80×60 they are (0,60), (80,60) and (40,60), all on the bottom edge.
            RegisterPort(leftPortName, () => Size.MultiplyComponents(new Vector2D(0, 1)), 90);
            RegisterPort(rightPortName, () => Size.MultiplyComponents(new Vector2D(1, 1)), 90);
            RegisterPort(bottomPortName, () => Size.MultiplyComponents(new Vector2D(0.5, 1)), 90);
        }
    }
}
