/*
 * Draws an outline with straight top and bottom edges joined by curved ends at both sides.
 * Displacement, a ninth of the width, sets where the left curve meets the straight edges. The same
 * value insets the text and places the one added port.
 */
namespace Belrelio.Diagrams.FlowCharts
{
    using Belrelio.Drawing;
    using Belrelio.Serialization;

    [StoredClass("FlowCharts.ExternalData")]
    public class FlowChartExternalData
        : TextBlockBase
    {
        protected double Displacement
        {
            // Example: a width of 90 gives 10, so the text is inset 10 on the left and 14 on the
            // right.
            get { return Size.X / 9.0; }
        }

        public override Margins TextMargins
        {
            get { return new Margins(this.Displacement, this.Displacement + 4.0, 4.0, 4.0); }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            var radius = Displacement;
            var dx = Size.X;
            var dy = Size.Y;

            var border = new Vector2D[]
            {
                new Vector2D(dx, 0.0),
                new Vector2D(radius, 0.0),
                new Vector2D(radius, dy),
                new Vector2D(dx, dy)
            };
            var center = new Vector2D(Displacement, Size.Y / 2.0);

            // The path runs from the top-right along the top to x = Displacement, curves down to
            // the bottom, runs back along the bottom, and curves up to its start.
            var geom = new DrawingPathGeometry(border[0]);
            geom.AddLine(border[1]);
            geom.AddArc(center, 180.0, 1, 0, border[2]);
            geom.AddLine(border[3]);
            geom.AddArc(center, 180.0, 1, 1, border[0]);

            this.DrawGeometry(context, geom);
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Placed Displacement in from the right edge at mid-height, after the base ports are
            // registered.
            this.RegisterPort("right", () => new Vector2D(this.Size.X - this.Displacement, this.Size.Y / 2.0), 0.0);
        }
    }
}
