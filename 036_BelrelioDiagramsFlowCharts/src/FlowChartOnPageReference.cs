/*
 * Draws a circle centred in Size from two 180-degree arcs, from top to bottom and back, using the
 * Radius inherited from the square base class.
 */
namespace Belrelio.Diagrams.FlowCharts
{
    using Belrelio.Drawing;
    using Belrelio.Serialization;

    [StoredClass("FlowCharts.OnPageReference")]
    public class FlowChartOnPageReference
        : SquareTextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            var center = Size / 2.0;
            // The same radius on both axes, passed as the first AddArc argument for both halves.
            var bumpmax = new Vector2D(Radius, Radius);
            var x = center.X;
            var y = center.Y;
            var r = Radius;
            var path = new DrawingPathGeometry(new Vector2D(x, y - r));

             path.AddArc(bumpmax, 180, 1, 0, new Vector2D(x, y + r));
             path.AddArc(bumpmax, 180, 1, 0, new Vector2D(x, y - r));

            this.DrawGeometry(context, path);
        }
    }
}
