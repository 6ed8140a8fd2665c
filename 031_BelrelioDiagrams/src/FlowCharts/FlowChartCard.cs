/*
 * Draws a card outline: a rectangle whose top-left corner is cut diagonally by Displacement.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("FlowCharts.Card")]
    public class FlowChartCard : TextBlockBase
    {
        /// <summary>
        /// The cut is at most 20 and never more than a fifth of either side: 60×40 gives min(20,
        /// 12, 8) = 8.
        /// </summary>
        protected double Displacement => MathUtilities.Min(20, Size.X * 0.2, Size.Y * 0.2);

        public override Margins DefaultTextMargins => new Margins(10, 4, 10, 4);

        protected override void DrawContent(IDrawingContext context)
        {
            Vector2D[] vertices = { new Vector2D(0, Displacement), new Vector2D(Displacement, 0), new Vector2D(Size.X, 0), new Vector2D(Size.X, Size.Y), new Vector2D(0, Size.Y) };
            this.DrawPolygon(context, vertices);
        }
    }
}
