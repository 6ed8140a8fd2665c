/*
 * Strokes a free-hand adorner's points as one black open polyline, 2 px wide. It never reports a
 * hit.
 */
using System.Xml.Linq;
using System.Drawing;
using Android;
using Belrelio;
using Belrelio.Drawing.DesignTime;
using Belrelio.Drawing;

namespace Drawing.DesignTime
{
    [AdornerUIProvider(typeof(FreeHandAdorner))]
    public class FreeHandAdornerUIProvider : AdornerUIProvider<FreeHandAdorner>
    {
        protected override void Draw(FreeHandAdorner adorner, Android.Graphics.Canvas canvas)
        {
                using (Android.Graphics.Path path = new Android.Graphics.Path())
                {
                    // The first point is read before the loop, so Points must hold at least one
                    // entry. A single point gives a path with only a move and no segments.
                    path.MoveTo((float)adorner.Points[0].X, (float)adorner.Points[0].Y);
                    for (int i = 1; i < adorner.Points.Count; i++)
                        path.LineTo((float)adorner.Points[i].X, (float)adorner.Points[i].Y);
                    // Stroke style draws only the path's outline, so the polyline is neither
                    // filled nor closed back to its first point.
                    using (var paint = GPaint.NewPaint())
                    {
                        paint.Color = Android.Graphics.Color.Black;
                        paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                        paint.StrokeWidth = 2;
                        canvas.DrawPath(path, paint.Paint);
                    }
                }
        }

        protected override Adorner HitAdorner(FreeHandAdorner adorner, Rectangle2D rectangle)
        {
            return null;
        }
    }
}
