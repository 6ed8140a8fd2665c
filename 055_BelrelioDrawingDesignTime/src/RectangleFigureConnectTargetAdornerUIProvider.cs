/*
 * Draws a red 2 px rectangle outline from Point to Point + Size, rotated by Angle around Point.
 * HitAdorner returns null, so the outline only shows and never takes a click.
 */
using Belrelio.Drawing.Connections;

namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(RectangleFigureConnectTargetAdorner))]
    public class RectangleFigureConnectTargetAdornerUIProvider : PointAdornerUIProviderBase<RectangleFigureConnectTargetAdorner>
    {
        protected override void Draw(RectangleFigureConnectTargetAdorner adorner, Android.Graphics.Canvas canvas)
        {
            using (var paint = GPaint.NewPaint())
            {
                paint.Color = Android.Graphics.Color.Red;
                paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                paint.StrokeWidth = 2;
                
                // Save and Restore around the rotation keep it from leaking into adorners drawn
                // afterwards on this canvas.
                canvas.Save();
                // The pivot is Point, the top-left corner, not the centre of the rectangle.
                canvas.Rotate((float)adorner.Angle, (float)adorner.Point.X, (float)adorner.Point.Y);
                canvas.DrawRect((float)adorner.Point.X, (float)adorner.Point.Y, (float)(adorner.Point.X + adorner.Size.X),
                    (float)(adorner.Point.Y + adorner.Size.Y), paint.Paint);
                canvas.Restore();
            }
        }

        protected override float GetRadius(RectangleFigureConnectTargetAdorner adorner)
        {
            return 0;
        }

        protected override Adorner HitAdorner(RectangleFigureConnectTargetAdorner adorner, Rectangle2D rectangle)
        {
            return null;
        }

    }
}
