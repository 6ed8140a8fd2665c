/*
 * Draws a splitter mark: two parallel lines from GetPoint position 0 to 1 at second arguments
 * ±Thickness / 2, and three small dots at the middle position.
 */
using Belrelio.Serialization;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Mockup.Splitter")]
    public class MockupSplitter : MockupLineBase
    {
        protected double Thickness
        {
            get
            {
                return 6;
            }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawLine(context, GetPoint(0, +Thickness / 2, 0), GetPoint(1, +Thickness / 2, 0));
            this.DrawLine(context, GetPoint(0, -Thickness / 2, 0), GetPoint(1, -Thickness / 2, 0));

            // The dots share position 0.5 and differ only in GetPoint's third argument (0 and
            // ±Thickness); with Thickness 6 each has radius 1.5.
            this.DrawEllipseByCenter(context, GetPoint(0.5, 0, 0), new Vector2D(Thickness / 4, Thickness / 4));
            this.DrawEllipseByCenter(context, GetPoint(0.5, 0, +Thickness), new Vector2D(Thickness / 4, Thickness / 4));
            this.DrawEllipseByCenter(context, GetPoint(0.5, 0, -Thickness), new Vector2D(Thickness / 4, Thickness / 4));
        }
    }
}
