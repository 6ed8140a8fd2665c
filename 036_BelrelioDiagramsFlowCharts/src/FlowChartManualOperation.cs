/*
 * Draws a trapezoid with the full width on top and a bottom edge inset at each end by
 * Displacement, a fifth of the width. The text margins and the two side ports use the same inset.
 */
namespace Belrelio.Diagrams.FlowCharts
{
    using Belrelio.Drawing;
    using Belrelio.Serialization;

    [StoredClass("FlowCharts.ManualOperation")]
    public class FlowChartManualOperation
        : TextBlockBase
    {
        protected double Displacement
        {
            get { return Size.X * 0.2; }
        }

        public override Margins TextMargins
        {
            get { return new Margins(Displacement, Displacement, 4.0, 4.0); }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            var border = new Vector2D[]
            {
                new Vector2D(0.0, 0.0),
                new Vector2D(Size.X, 0.0),
                new Vector2D(Size.X - Displacement, Size.Y),
                new Vector2D(Displacement, Size.Y)
            };

            this.DrawPolygon(context, border);
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Each port sits at the midpoint of a slanted side. The left side runs from x 0 to
            // Displacement, so at mid-height it is at Displacement / 2; a width of 100 gives ports
            // at x 10 and 90.
            this.RegisterPort("left", () => new Vector2D(this.Displacement / 2.0, this.Size.Y / 2.0), 180.0);
            this.RegisterPort("right", () => new Vector2D(this.Size.X - this.Displacement / 2.0, this.Size.Y / 2.0), 0.0);
        }
    }
}
