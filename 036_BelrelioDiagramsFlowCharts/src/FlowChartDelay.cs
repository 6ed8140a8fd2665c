/*
 * Draws a delay symbol as one path. It starts at the top-left corner, runs down the left edge, and
 * runs along the bottom to half the width. It then returns to (width/2, 0) along an elliptical arc
 * whose radii are half the size.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("FlowCharts.Delay")]
    public class FlowChartDelay : TextBlockBase
    {
        /// <summary>
        /// The second margin argument is a quarter of the width.
        /// </summary>
        public override Margins TextMargins { get { return new Margins(4, Size.X * 0.25, 4, 4); } }
        protected override void DrawContent(IDrawingContext context)
        {
            var width = Size.X;
            var height = Size.Y;
            var points = new[]
            {
                new Vector2D(0, 0),
                new Vector2D(0, height),
                new Vector2D(width / 2, height),
                new Vector2D(width / 2, 0)
            };
            var dpg = new DrawingPathGeometry
            {
                StartPoint = points[0]
            };
            dpg.AddPolyLine(new[] { points[1], points[2] });
            dpg.AddArc(Size / 2, 180, ArcDirection.Clockwise, ArcDegrees.LongWay, points[3]);
            this.DrawGeometry(context, dpg);
        }
    }
}
