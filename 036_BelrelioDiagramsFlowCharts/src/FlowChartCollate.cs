/*
 * Draws a collate symbol by listing the corners out of order. The edges cross at the center, which
 * gives two triangles meeting tip to tip.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts {
	[StoredClass("FlowCharts.Collate")]
    public class FlowChartCollate : TextBlockBase {

		protected override void DrawContent(IDrawingContext context) {
			var points = new[] {
				new Vector2D(0, 0),
                new Vector2D(Size.X, 0),
                new Vector2D(0, Size.Y),
                new Vector2D(Size.X, Size.Y)
            };
			this.DrawPolygon(context, points);
		}

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Removes any left and right ports added by the base registration.
            Ports.Remove("left");
            Ports.Remove("right");
        }
	}
}
