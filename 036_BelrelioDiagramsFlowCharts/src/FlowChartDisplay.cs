using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("FlowCharts.Display")]
    public class FlowChartDisplay : TextBlockBase
    {
        /// <summary>
        /// One ninth of the width. For example, width 90 gives 9, used for the left margin and the
        /// curve offset.
        /// </summary>
        protected double Displacement
        {
            get { return Size.X / 9; }
        }

        public override Margins TextMargins
        {
            // The left margin equals Displacement so text stays clear of the pointed left end.
            get { return new Margins(Displacement, 4, 4, 4); }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            double d = Displacement;
            var points = new[]
                {
                    new Vector2D(Size.X - d, 0),
                    new Vector2D(d * 2, 0),
                    new Vector2D(d * 2, Size.Y),
                    new Vector2D(Size.X - d, Size.Y),
                    new Vector2D(0, Size.Y / 2),
                };
            var middlePoint = new Vector2D(Displacement, Size.Y / 2);
            var path = new DrawingPathGeometry(points[0]);
            // Goes top-left, out to the left tip, back to bottom-left and along the bottom. The
            // arc then closes the right side back to the start point.
            path.AddPolyLine(new[] { points[1], points[4], points[2], points[3] });
            path.AddArc(middlePoint, 180, 1, 0, points[0]);

            this.DrawGeometry(context, path);
        }
    }
}
