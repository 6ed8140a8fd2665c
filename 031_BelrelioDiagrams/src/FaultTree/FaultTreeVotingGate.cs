/*
 * Draws a voting gate as a pointed arch with a concave base built from three quadratic Béziers,
 * and registers its ports.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FaultTree
{
    [Serialization.StoredClass("FaultTree.VotingGate")]
    public class FaultTreeVotingGate : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            // The arch rises from the bottom-left through the top centre to the bottom-right,
            // using side control points at mid-height.
            DrawingPathGeometry geometry = new DrawingPathGeometry(Size.MultiplyComponents(0, 1), true, true);
            geometry.AddQuadraticBezier(Size.MultiplyComponents(0, 0.5), Size.MultiplyComponents(0.5, 0));
            geometry.AddQuadraticBezier(Size.MultiplyComponents(1, 0.5), Size.MultiplyComponents(1, 1));
            // The base curve returns to the start, controlled at 0.7 of the height, so its
            // midpoint sits at 0.85 of the height.
            geometry.AddQuadraticBezier(Size.MultiplyComponents(0.5, 0.7), Size.MultiplyComponents(0, 1));
            this.DrawGeometry(context, geometry);
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();

            RegisterPort(leftPortName, () => Size.MultiplyComponents(new Vector2D(0, 1)), 90);
            RegisterPort(rightPortName, () => Size.MultiplyComponents(new Vector2D(1, 1)), 90);
            // The bottom port at (0.5, 0.85) is the base curve's midpoint, for example (40,51) at
            // 80×60.
            RegisterPort(bottomPortName, () => Size.MultiplyComponents(new Vector2D(0.5, 0.85)), 90);
        }
    }
}
