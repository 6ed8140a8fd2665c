/*
 * Draws a vertical cylinder symbol stored as "FlowCharts.VerticalDataBase": straight sides run
 * between Displacement from the top and from the bottom, and arcs join them at both ends.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("FlowCharts.VerticalDataBase")]
    public class FlowChartDataBase : TextBlockBase
    {
        /// <summary>
        /// Displacement is one ninth of the height: 90 high puts the side ends at y 10 and 80 and
        /// sets a top text margin of 14.
        /// </summary>
        protected double Displacement => Size.Y / 9;

        public override Margins DefaultTextMargins => new Margins(4, 4, Displacement + 4, 4);

        protected override void DrawContent(IDrawingContext context)
        {
            double displacement = Displacement, width = Size.X, height = Size.Y;
            Vector2D[] vertices = { new Vector2D(0, displacement), new Vector2D(0, height - displacement), new Vector2D(width, height - displacement), new Vector2D(width, displacement) };

            Vector2D center = new Vector2D(Size.X / 2, Displacement);
            DrawingPathGeometry geometry = new DrawingPathGeometry()
            {
                StartPoint = vertices[0]
            };
            geometry.AddLine(vertices[1]);
            // Every arc is passed the vector (Size.X/2, Displacement); only this arc, to
            // vertices[2], uses 0x0.
            geometry.AddArc(center, 180, 1, 0x0, vertices[2]);
            geometry.AddLine(vertices[3]);
            // After the right side, three arcs with 0x1 go back and forth between the two top
            // vertices, ending at vertices[0].
            geometry.AddArc(center, 180, 1, 0x1, vertices[0]);
            geometry.AddArc(center, 180, 1, 0x1, vertices[3]);
            geometry.AddArc(center, 180, 1, 0x1, vertices[0]);
            this.DrawGeometry(context, geometry);
        }
    }
}
