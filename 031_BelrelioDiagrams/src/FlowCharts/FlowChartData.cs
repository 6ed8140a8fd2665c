/*
 * Draws the flowchart data shape as a parallelogram inside the bounds.
 */
using Belrelio.Drawing;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("FlowCharts.Data")]
    public class FlowChartData : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            // The slant is a quarter of the shorter side: 120×40 gives 10, so the top edge runs
            // from x 10 to 120 and the bottom edge from 0 to 110.
            double displacement = Math.Min(Size.Y / 4, Size.X / 4);
            // The parallelogram stays within the bounds, slanted by the displacement.
            Vector2D[] vertices = { new Vector2D(displacement, 0), new Vector2D(Size.X, 0), new Vector2D(Size.X - displacement, Size.Y), new Vector2D(0, Size.Y) };
            this.DrawPolygon(context, vertices);
        }
    }
}
