/*
 * Draws a red 2 px oval outline whose bounding rectangle starts at Point and has size Diameter,
 * rotated by Angle about Point. It never reports a hit.
 */
using System.Xml.Linq;
using Belrelio.Drawing.Connections;

namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(EllipseConnectTargetAdorner))]
    public class EllipseConnectTargetAdornerUIProvider : PointAdornerUIProviderBase<EllipseConnectTargetAdorner>
    {
        protected override void Draw(EllipseConnectTargetAdorner adorner, Android.Graphics.Canvas canvas)
        {
            using (var paint = GPaint.NewPaint())
            {
                paint.Color = Android.Graphics.Color.Red;
                paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                paint.StrokeWidth = 2;
                // Save before Rotate and Restore after drawing keep the rotation from carrying
                // into later adorners drawn on the same canvas.
                canvas.Save();
                using (var rf = AndroidGraphicsConverters.AsRectF(new Rectangle2D(adorner.Point, adorner.Diameter)))
                {
                    // Rotate takes degrees and pivots on Point, the rectangle's corner, not the
                    // oval's centre.
                    canvas.Rotate((float)adorner.Angle, (float)adorner.Point.X, (float)adorner.Point.Y);
                    canvas.DrawOval(rf, paint.Paint);
                }
                canvas.Restore();
            }
        }

        protected override float GetRadius(EllipseConnectTargetAdorner adorner)
        {
            return 0;
        }

        protected override Adorner HitAdorner(EllipseConnectTargetAdorner adorner, Rectangle2D rectangle)
        {
            return null;
        }
    }
}
