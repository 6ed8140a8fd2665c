/*
 * Draws a collate symbol whose polygon visits the corners in Z order, so the edges cross and form
 * two triangles meeting at the centre.
 */
using Belrelio.Drawing;
using System.Xml.Linq;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("FlowCharts.Collate")]
    public class FlowChartCollate : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            Vector2D[] vertices = { new Vector2D(0, 0), new Vector2D(Size.X, 0), new Vector2D(0, Size.Y), new Vector2D(Size.X, Size.Y) };
            this.DrawPolygon(context, vertices);
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();

            // These run after base.RegisterPorts, so any left and right entries that call
            // registered are dropped, not added back.
            Ports.Remove(leftPortName);
            Ports.Remove(rightPortName);
        }
    }
}
