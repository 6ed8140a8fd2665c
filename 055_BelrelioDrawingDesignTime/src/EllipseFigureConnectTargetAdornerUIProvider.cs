/*
 * Draws a red 2 px rectangle outline from Point to Point + Size, turned by Angle about Point, and
 * never reports a hit. Hit testing and the base circle are not used here.
 */
using Android;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.DesignTime;

namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(EllipseFigureConnectTargetAdorner))]
    public class EllipseFigureConnectTargetAdornerUIProvider : PointAdornerUIProviderBase<EllipseFigureConnectTargetAdorner>
    {
        protected override void Draw(EllipseFigureConnectTargetAdorner adorner, Android.Graphics.Canvas canvas)
        {
            using (var paint = GPaint.NewPaint())
            {
                paint.Color = Android.Graphics.Color.Red;
                paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                paint.StrokeWidth = 2;

                // Save and Restore bracket the rotation so that it applies only to this rectangle
                // and not to adorners drawn later on the canvas.
                canvas.Save();
                // The pivot is Point, the rectangle's top-left corner, so the shape swings around
                // that corner rather than around its centre.
                canvas.Rotate((float)adorner.Angle, (float)adorner.Point.X, (float)adorner.Point.Y);
                canvas.DrawRect((float)adorner.Point.X, (float)adorner.Point.Y, (float)(adorner.Point.X + adorner.Size.X),
                    (float)(adorner.Point.Y + adorner.Size.Y), paint.Paint);
                canvas.Restore();
            }
        }

        protected override float GetRadius(EllipseFigureConnectTargetAdorner adorner)
        {
            return 0;
        }

        protected override Adorner HitAdorner(EllipseFigureConnectTargetAdorner adorner, Rectangle2D rectangle)
        {
            return null;
        }

    }
}
