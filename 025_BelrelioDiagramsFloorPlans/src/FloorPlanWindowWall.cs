using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents wall segment with windows. 
    /// </summary>
    [StoredClass("FloorPlans.WindowWall")]
    public class FloorPlanWindowWall : RectangleBase
    {
        #region Private properties
        /// <summary>
        /// Draws polygon and fill internals with white.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="points"></param>
        protected void DrawWhitePolygon(IDrawingContext context, IEnumerable<Vector2D> points)
        {
            context.DrawPolygon(points, FillPattern.White, this.GetPen());
        }

        /// <summary>
        /// Draws rectangle.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="left">x1 coordinate</param>
        /// <param name="right">x2 coordinate</param>
        /// <param name="height"></param>
        protected void DrawRect(IDrawingContext context, double left, double right, double height)
        {
            DrawWhitePolygon(context, new[] { new Vector2D(left, Size.Y / 2 - height / 2), new Vector2D(left, Size.Y / 2 + height / 2), new Vector2D(right, Size.Y / 2 + height / 2), new Vector2D(right, Size.Y / 2 - height / 2) });
        }
        #endregion

        #region VisualElement Implementation
        /// <summary>
        /// Draw content 
        /// </summary>
        protected override void DrawContent(IDrawingContext context)
        {
            // Each of the five panes is a square of this side, limited both by the height and by
            // one fifth of the width.
            var height = System.Math.Min(Size.Y, Size.X / 5);
            // The width left after the five panes is split into four equal gaps; for example, Size
            // (200, 20) gives panes of 20 and gaps of 25.
            var w1 = (Size.X - 5 * height) / 4;
            // The gap strips are one fifth of the height and are centred vertically.
            var w2 = Size.Y / 5;
            for (int i = 0; i < 5; i++)
            {
                DrawRect(context, i * (height + w1), i * (height + w1) + height, Size.Y);
            }
            for (int i = 0; i < 4; i++)
            {
                DrawRect(context, i * (w1 + height) + height, i * (w1 + height) + height + w1, w2);
            }
        }
        #endregion

    }
}
