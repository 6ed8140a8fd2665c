/*
 * Draws a flowchart card: a rectangle whose top-left corner is cut off diagonally.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("FlowCharts.Card")]
    public class FlowChartCard : TextBlockBase
    {
        /// <summary>
        /// The cut is at most 20 units and never more than 20% of either side; for a 200×50 card,
        /// it is min(20, 40, 10) = 10.
        /// </summary>
        protected double Displacement
        {
            get { return MathUtilities.Min(20, Size.X*0.2, Size.Y*0.2); }
        }
        
        public override Margins TextMargins
        {
            get { return new Margins(10, 4, 10, 4); }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // The five points run clockwise from the left edge and skip the corner, so the polygon
            // has a diagonal edge from (0, D) to (D, 0).
            var points = new[]
                         {
                             new Vector2D(0, Displacement),
                             new Vector2D(Displacement, 0),
                             new Vector2D(Size.X, 0),
                             new Vector2D(Size.X, Size.Y),
                             new Vector2D(0, Size.Y),
                         };

            DrawingExtensions.DrawPolygon(this, context, points);
        }
    }
}
