/*
 * Draws a connection target as a small X centred on the adorner's Point, red when highlighted and
 * blue-violet otherwise. It never reports a hit.
 */
using Belrelio.Drawing.Connections;
using Belrelio;

namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(ConnectTargetAdorner))]
    public class ConnectTargetAdornerUIProvider : AdornerUIProvider<ConnectTargetAdorner>
    {
        protected override void Draw(ConnectTargetAdorner adorner, Android.Graphics.Canvas canvas)
        {
            using (GPaint paint = GPaint.NewPaint())
            {
                paint.StrokeWidth = 2;
                paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                if (adorner.IsHighlighted)
                    paint.Color = Android.Graphics.Color.Red;
                else
                    paint.Color = Android.Graphics.Color.BlueViolet;
                // d is 1 mm in pixels, so each diagonal spans 2 mm. With Point (50, 50) and d = 12
                // the strokes run (38, 38)-(62, 62) and (38, 62)-(62, 38); Point is used as given,
                // not ViewPoint.
                var d = ToPixel(1);
                canvas.DrawLine((float)adorner.Point.X - d, (float)adorner.Point.Y - d, (float)adorner.Point.X + d, (float)adorner.Point.Y + d,
                    paint.Paint);
                canvas.DrawLine((float)adorner.Point.X - d, (float)adorner.Point.Y + d, (float)adorner.Point.X + d, (float)adorner.Point.Y - d,
                    paint.Paint);
            }
        }

        protected override Adorner HitAdorner(ConnectTargetAdorner adorner, Rectangle2D rectangle)
        {
            return null;
        }
    }
}
