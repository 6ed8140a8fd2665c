/*
 * Draws an SDL procedure box: a rectangle with two vertical lines, one sixth of the width in from
 * each side.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    public class SdlProcedureBase : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            DrawingExtensions.DrawRectangle(this, context, Vector2D.Empty, Size, 0);
            // For a width of 120, the lines are at x = 20 and x = 100.
            DrawingExtensions.DrawLine(this, context, Size.MultiplyComponents(1/6d, 0), Size.MultiplyComponents(1/6d, 1));
            DrawingExtensions.DrawLine(this, context, Size.MultiplyComponents(1 - 1 / 6d, 0), Size.MultiplyComponents(1 - 1 / 6d, 1));
        }

        /// <summary>
        /// Returns an end of one of the inner lines.
        /// </summary>
        protected Vector2D GetPoint(bool isLeft, bool isTop)
        {
            return Size.MultiplyComponents(isLeft ? 1/6d : 1 - 1/6d, isTop ? 0.0 : 1.0);
        }

        /// <summary>
        /// Returns a corner of the outer rectangle.
        /// </summary>
        protected Vector2D GetPoint2(bool isLeft, bool isTop)
        {
            return Size.MultiplyComponents(isLeft ? 0 : 1, isTop ? 0.0 : 1.0);
        }
    }
}
