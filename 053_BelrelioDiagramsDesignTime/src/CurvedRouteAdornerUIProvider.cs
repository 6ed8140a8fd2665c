/*
 * Draws a curved-route handle in the same way as a Bezier control point: a dashed blue guide line
 * from Point to Point + Point2, then a bisque disk of radius ToPixel(1.5) with a black outline.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.DesignTime;

namespace Belrelio.Diagrams.DesignTime
{
    [AdornerUIProvider(typeof(CurvedRouteAdorner))]
    public class CurvedRouteAdornerUIProvider : PointAdornerUIProviderBase<CurvedRouteAdorner>
    {
        protected override float GetRadius(CurvedRouteAdorner adorner)
        {
            return ToPixel(1.5);
        }

        protected override void Draw(CurvedRouteAdorner adorner, Android.Graphics.Canvas canvas)
        {
            using (var paint = GPaint.NewPaint())
            {
                using (var controlHandlePaint = new Pen(FillPattern.Blue, 1, LinePattern.Dash).AsPaint(adorner.Point, adorner.Point2, 1))
                {
                    // Point2 is added to Point, so it is an offset, not an end point; Point (0,0)
                    // with Point2 (20,0) gives a 20-unit horizontal line.
                    canvas.DrawLine((float)adorner.Point.X, (float)adorner.Point.Y, (float)(adorner.Point.X + adorner.Point2.X), (float)(adorner.Point.Y + adorner.Point2.Y), controlHandlePaint.Paint);
                }
                paint.Color = Android.Graphics.Color.Bisque;
                paint.SetStyle(Android.Graphics.Paint.Style.Fill);
                canvas.DrawCircle((float)adorner.Point.X, (float)adorner.Point.Y, GetRadius(adorner), paint.Paint);
                // The disk is filled first and stroked second with the same radius, so the black
                // ring is drawn over the fill.
                paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                paint.Color = Android.Graphics.Color.Black;
                canvas.DrawCircle((float)adorner.Point.X, (float)adorner.Point.Y, GetRadius(adorner), paint.Paint);
            }
        }
    }
}
