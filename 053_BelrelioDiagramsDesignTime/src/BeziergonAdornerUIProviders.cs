/*
 * Two adorner UI providers that draw Bezier-gon editing handles on an Android canvas, each bound
 * to its adorner type by the AdornerUIProvider attribute. The control-point provider draws a
 * dashed blue guide line from the handle, then a bisque disk with a black outline. The base-point
 * provider draws a half-transparent disk that is red when highlighted and blue otherwise. Each
 * Draw asks GetRadius for the disk size, so drawing and radius stay in step.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.DesignTime;

namespace Belrelio.Diagrams.DesignTime
{
    [AdornerUIProvider(typeof(BeziergonControlPointAdorner))]
    public class BeziergonControlPointAdornerUIProvider : PointAdornerUIProviderBase<BeziergonControlPointAdorner>
    {
        protected override float GetRadius(BeziergonControlPointAdorner adorner)
        {
            return ToPixel(1.5);
        }

        protected override void Draw(BeziergonControlPointAdorner adorner, Android.Graphics.Canvas canvas)
        {
            using (var paint = GPaint.NewPaint())
            {
                using (var aux = new Pen(FillPattern.Blue, 1, LinePattern.Dash).AsPaint(adorner.Point, adorner.Point2, 1))
                {
                    // The line ends at Point + Point2, so Point2 acts as an offset from Point
                    // rather than as an absolute position; for example, Point (10,10) with Point2
                    // (5,-3) ends the line at (15,7).
                    canvas.DrawLine((float)adorner.Point.X, (float)adorner.Point.Y, (float)(adorner.Point.X + adorner.Point2.X), (float)(adorner.Point.Y + adorner.Point2.Y), aux.Paint);
                }

                // Fill is drawn before stroke at the same radius, so the black outline sits on top
                // of the bisque disk's edge.
                paint.Paint.Color = Android.Graphics.Color.Bisque;
                paint.Paint.SetStyle(Android.Graphics.Paint.Style.Fill);
                canvas.DrawCircle((float)adorner.Point.X, (float)adorner.Point.Y, GetRadius(adorner), paint.Paint);
                paint.Paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                paint.Paint.Color = Android.Graphics.Color.Black;
                canvas.DrawCircle((float)adorner.Point.X, (float)adorner.Point.Y, GetRadius(adorner), paint.Paint);
            }
        }
    }

    [AdornerUIProvider(typeof(BeziergonBasePointAdorner))]
    public class BeziergonBasePointAdornerUIProvider : PointAdornerUIProviderBase<BeziergonBasePointAdorner>
    {
        protected override float GetRadius(BeziergonBasePointAdorner adorner)
        {
            // At 2.5 units, base points are drawn larger than the 1.5-unit control handles.
            return ToPixel(2.5);
        }

        protected override void Draw(BeziergonBasePointAdorner adorner, Android.Graphics.Canvas canvas)
        {
            using (var paint = GPaint.NewPaint())
            {
                // The colour is chosen on every Draw call, so a change in IsHighlighted shows on
                // the next repaint.
                paint.Color = (adorner.IsHighlighted) ? Android.Graphics.Color.Red : Android.Graphics.Color.Blue;
                // An alpha of 128 out of 255 makes the disk about half transparent, so the shape
                // beneath stays visible.
                paint.Alpha = 128;
                paint.SetStyle(Android.Graphics.Paint.Style.FillAndStroke);
                canvas.DrawCircle((float)adorner.Point.X, (float)adorner.Point.Y, GetRadius(adorner), paint.Paint);
            }
        }
    }
}
