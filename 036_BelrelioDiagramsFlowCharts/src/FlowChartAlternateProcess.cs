/*
 * Draws the block as a rectangle over the whole Size, passes the constant Displacement of 5.0 to
 * DrawRectangle, and reports a single 8.0 text margin value.
 */
namespace Belrelio.Diagrams.FlowCharts
{
    using Belrelio.Drawing;
    using Belrelio.Serialization;

    [StoredClass("FlowCharts.AlternateProcess")]
    public class FlowChartAlternateProcess
        : TextBlockBase
    {
        protected double Displacement
        {
            get { return 5.0; }
        }

        public override Margins TextMargins
        {
            get { return new Margins(8.0); }
        }
        
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Belrelio.Vector2D.Empty, Size, this.Displacement);
        }
    }
}
