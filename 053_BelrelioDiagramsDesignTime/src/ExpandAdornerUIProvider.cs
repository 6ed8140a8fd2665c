/*
 * Draws an expand/collapse toggle for a flow-chart element as a small rounded square centred on
 * ViewPoint. The square has an alice-blue fill and a black outline, with a minus sign that becomes
 * a plus when the adorner is not expanded. Hit testing uses the same square, so the clickable area
 * matches what is drawn.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.DesignTime;

namespace Belrelio.Diagrams.DesignTime
{
    [AdornerUIProvider(typeof(Belrelio.Diagrams.FlowCharts.ExpandAdorner))]
    public class ExpandAdornerUIProvider : AdornerUIProvider<Belrelio.Diagrams.FlowCharts.ExpandAdorner>
    {
        /// <summary>
        /// Draw and HitAdorner both use this box; for example, if ToPixel(4) gives 8 and ViewPoint
        /// is (100,50), the box starts at (96,46) and is 8 by 8.
        /// </summary>
        private Rectangle2D GetRectangle(Belrelio.Diagrams.FlowCharts.ExpandAdorner adorner)
        {
            var size = new Vector2D(ToPixel(4), ToPixel(4));
            return new Rectangle2D(adorner.ViewPoint - size / 2, size);
        }

        protected override void Draw(Belrelio.Diagrams.FlowCharts.ExpandAdorner adorner, Android.Graphics.Canvas canvas)
        {
            using (var paint = GPaint.NewPaint())
            using (var rectangle = GetRectangle(adorner).AsRectF())
            {
                paint.SetStyle(Android.Graphics.Paint.Style.Fill);
                paint.Color = Android.Graphics.Color.AliceBlue;
                // The corner radius is one unit for both the fill and the outline pass, so the two
                // shapes line up exactly.
                canvas.DrawRoundRect(rectangle, (float)ToPixel(1), (float)ToPixel(1), paint.Paint);

                paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                paint.Color = Android.Graphics.Color.Black;
                paint.StrokeWidth = 1;
                canvas.DrawRoundRect(rectangle, (float)ToPixel(1), (float)ToPixel(1), paint.Paint);

                // This horizontal bar is 3 units wide and centred on ViewPoint; it is always drawn
                // and forms the minus sign.
                canvas.DrawLine((float)adorner.ViewPoint.X - ToPixel(1.5), (float)adorner.ViewPoint.Y + ToPixel(0), (float)adorner.ViewPoint.X + ToPixel(1.5), (float)adorner.ViewPoint.Y + ToPixel(0), paint.Paint);

                // Only the collapsed state adds the vertical bar, which turns the minus into a
                // plus.
                if (!adorner.IsExpanded)
                {
                    canvas.DrawLine((float)adorner.ViewPoint.X + ToPixel(0), (float)adorner.ViewPoint.Y - ToPixel(1.5), (float)adorner.ViewPoint.X + ToPixel(0), (float)adorner.ViewPoint.Y + ToPixel(1.5), paint.Paint);
                }
            }
        }

        protected override Adorner HitAdorner(Belrelio.Diagrams.FlowCharts.ExpandAdorner adorner, Rectangle2D rectangle)
        {
            // The & operator intersects the two rectangles; a result equal to Empty means they do
            // not overlap, and null is returned.
            if ((GetRectangle(adorner) & rectangle) != Rectangle2D.Empty)
            {
                return adorner;
            }
            return null;
        }
    }
}
