/*
 * Draws an information box as a rectangle with square corners, split by one vertical line.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts {
    [StoredClass("Epc.InformationBox2")]
    public class EpcInformationBox2 : TextBlockBase {

        protected override void DrawContent(IDrawingContext context) {
            this.DrawRectangle(context, Vector2D.Empty, Size, 0);
            var sizes = new[] { 1 };
            foreach (var size in sizes) {
                // Each entry n puts a divider at n/12 of the width. With {1} and a width of 120,
                // the line is at x = 10.
                this.DrawLine(context, new Vector2D(Size.X * size / 12, 0), new Vector2D(Size.X * size / 12, Size.Y));
            }
        }
    }
}
