/*
 * Draws a display symbol that is pointed on the left and closed by an arc on the right, with a
 * left text margin equal to Displacement.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Xml.Linq;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("FlowCharts.Display")]
    public class FlowChartDisplay : TextBlockBase
    {
        protected double Displacement => Size.X / 9;

        public override Margins DefaultTextMargins => new Margins(Displacement, 4, 4, 4);

        protected override void DrawContent(IDrawingContext context)
        {
            double displacement = Displacement, width = Size.X, height = Size.Y;
            // For 90×60, Displacement is 10, giving (80,0), (20,0), (20,60), (80,60) and the tip
            // (0,30); the tip is listed last but drawn second.
            Vector2D[] vertices = { new Vector2D(width - displacement, 0), new Vector2D(displacement * 2, 0), new Vector2D(displacement * 2, height), new Vector2D(width - displacement, height), new Vector2D(0, height / 2) };

            Vector2D center = new Vector2D(Displacement, Size.Y / 2);
            DrawingPathGeometry geometry = new DrawingPathGeometry(vertices[0]);
            // The polyline goes along the top to the tip and back along the bottom to the
            // bottom-right point.
            geometry.AddPolyLine(vertices[1], vertices[4], vertices[2], vertices[3]);
            // The arc, passed (Displacement, Size.Y/2), returns from the bottom-right point to the
            // starting top-right point.
            geometry.AddArc(center, 180, 1, 0x0, vertices[0]);
            this.DrawGeometry(context, geometry);
        }
    }
}
