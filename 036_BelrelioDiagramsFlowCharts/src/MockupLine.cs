/*
 * Draws a mockup line straight through the middle of its box along its Orientation axis.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Mockup.Line")]
    public class MockupLine : MockupLineBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            DrawingExtensions.DrawLine(this, context, GetPoint(0), GetPoint(1));
        }

        /// <summary>
        /// Returns the point at fraction p along the Orientation axis and halfway across the other
        /// axis; p = 0 and p = 1 are the two ends.
        /// </summary>
        protected Vector2D GetPoint(double p)
        {
            return new Vector2D(Orientation, Size[Orientation]*p, Size[Orientation2]/2);
        }
    }
}
