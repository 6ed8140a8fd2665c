/*
 * Draws a UML package as a body rectangle with a tab at its top-left. The tab sits above the body,
 * at negative Y.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.Package")]
    public class UmlPackage : TextBlockBase
    {
        protected double CapWidth => Size.X / 5d;
        /// <summary>
        /// Size (100, 200) gives CapWidth 20 and CapHeight min(40, 20) = 20.
        /// </summary>
        protected double CapHeight => System.Math.Min(Size.Y / 5d, MaxCapHeight);
        protected double MaxCapHeight => 20d;
        protected override void DrawContent(IDrawingContext context)
        {
            // Both fills are drawn with a transparent pen before any outline, so the tab's fill
            // cannot cover the body's outline along the edge they share.
            context.DrawRectangle(Vector2D.Empty, Size, 0d, Fill, Pen.Transparent);
            context.DrawRectangle(new Vector2D(0d, -CapHeight), new Vector2D(CapWidth, CapHeight), 0d, Fill, Pen.Transparent);

            DrawingExtensions.DrawClosedPolyLine(this, context, new Vector2D[]
            {
                Vector2D.Empty,
                Size.MultiplyComponents(1d, 0d),
                Size,
                Size.MultiplyComponents(0d, 1d)
            });
            DrawingExtensions.DrawClosedPolyLine(this, context, new Vector2D[]
            {
                Vector2D.Empty,
                new Vector2D(0d, -CapHeight),
                new Vector2D(CapWidth, -CapHeight),
                new Vector2D(CapWidth, 0d),
            });
        }
    }
}
