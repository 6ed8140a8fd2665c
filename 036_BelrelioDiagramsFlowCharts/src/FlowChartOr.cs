/*
 * Draws an OR connector as a circle of Radius centred in the shape, crossed by a horizontal and a
 * vertical diameter.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Or-соединение
    /// </summary>
    [StoredClass("FlowCharts.Or")]
    public class FlowChartOr : SquareTextBlockBase
    {
        /// <summary>
        /// Перекрывает метод onDraw
        /// </summary>
        /// <param name="context">контекст </param>
        protected override void DrawContent(IDrawingContext context)
        {
            double centerX = Size.X / 2;
            double centerY = Size.Y / 2;
            double radius = Radius;
            // The ellipse gets the top-left corner of a 2·Radius square around the centre, so it
            // draws a circle.
            DrawingExtensions.DrawEllipse(
                this,
                context,
                new Vector2D(centerX - radius, centerY - radius),
                new Vector2D(radius * 2, radius * 2));
            // This line is the horizontal diameter; the next call adds the vertical one, and
            // together they form a cross inside the circle.
            DrawingExtensions.DrawLine(
                this,
                context,
                new Vector2D(centerX - radius, centerY),
                new Vector2D(centerX + radius, centerY)
            );
            DrawingExtensions.DrawLine(
                this,
                context,
                new Vector2D(centerX, centerY - radius),
                new Vector2D(centerX, centerY + radius)
            );
        }
        #region конструктор
        /// <summary>
        /// конструктор
        /// </summary>
        public FlowChartOr()
        {
        }
        #endregion
    }
}
