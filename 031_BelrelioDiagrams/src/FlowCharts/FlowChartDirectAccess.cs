/*
 * Draws a horizontal cylinder symbol. It is stored under "FlowCharts.DataBase" even though the
 * class is FlowChartDirectAccess, so saved diagrams depend on that key.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("FlowCharts.DataBase")]
    public class FlowChartDirectAccess : TextBlockBase
    {
        /// <summary>
        /// Displacement is one ninth of the width: 90 wide gives a side inset of 10 and a second
        /// margin value of 2·10 + 4 = 24.
        /// </summary>
        protected double Displacement => Size.X / 9;

        public override Margins DefaultTextMargins => new Margins(4, 2 * Displacement + 4, 4, 4);

        protected override void DrawContent(IDrawingContext context)
        {
            double displacement = Displacement, width = Size.X, height = Size.Y;
            Vector2D[] vertices = { new Vector2D(width - displacement, 0), new Vector2D(displacement, 0), new Vector2D(displacement, height), new Vector2D(width - displacement, height) };

            Vector2D center = new Vector2D(Displacement, Size.Y / 2);
            // The path starts at the top-right inset point and runs left along the top to the
            // top-left inset point.
            DrawingPathGeometry geometry = new DrawingPathGeometry(vertices[0]);
            geometry.AddLine(vertices[1]);
            // Every arc is passed (Displacement, Size.Y/2); this one, with 0x0, joins the top-left
            // inset point to the bottom-left one.
            geometry.AddArc(center, 180, 1, 0x0, vertices[2]);
            geometry.AddLine(vertices[3]);
            // After the bottom edge, three arcs with 0x1 alternate between the right-hand inset
            // points, ending at the top.
            geometry.AddArc(center, 180, 1, 0x1, vertices[0]);
            geometry.AddArc(center, 180, 1, 0x1, vertices[3]);
            geometry.AddArc(center, 180, 1, 0x1, vertices[0]);
            this.DrawGeometry(context, geometry);
        }
    }
}
