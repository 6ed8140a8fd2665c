/*
 * Draws a delay symbol from a path that starts at the top-left, runs down the left edge and along
 * the bottom to the bottom centre, then arcs to the top centre.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("FlowCharts.Delay")]
    public class FlowChartDelay : TextBlockBase
    {
        /// <summary>
        /// The second margin value is a quarter of the width (30 at 120 wide), so it scales with
        /// the shape.
        /// </summary>
        public override Margins DefaultTextMargins => new Margins(4, Size.X * 0.25, 4, 4);

        protected override void DrawContent(IDrawingContext context)
        {
            double width = Size.X, height = Size.Y;
            Vector2D[] vertices = { new Vector2D(0, 0), new Vector2D(0, height), new Vector2D(width / 2, height), new Vector2D(width / 2, 0) };

            DrawingPathGeometry geometry = new DrawingPathGeometry()
            {
                StartPoint = vertices[0]
            };
            geometry.AddPolyLine(new Vector2D[] { vertices[1], vertices[2] });
            // The arc is passed Size / 2, (60,30) at 120×60, and ends at the top centre
            // vertices[3].
            geometry.AddArc(Size / 2, 180, 1, 0x0, vertices[3]);
            this.DrawGeometry(context, geometry);
        }
    }
}
