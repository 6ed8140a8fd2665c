/*
 * Draws a line connection target as a blue-violet dashed line. Hit testing is not overridden, so
 * it uses the base 5 mm circle around ViewPoint.
 */
using Belrelio;
using Belrelio.Drawing.Connections;

namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(LineConnectTargetAdorner))]
    public class LineConnectTargetAdornerUIProvider : PointAdornerUIProviderBase<LineConnectTargetAdorner>
    {
        protected override float GetRadius(LineConnectTargetAdorner adorner)
        {
            return ToPixel(5);
        }

        protected override void Draw(LineConnectTargetAdorner adorner, Android.Graphics.Canvas canvas)
        {
            using (var paint = AndroidGraphicsConverters.AsPaint(new Pen(FillPattern.Blue, 3, LinePattern.Dash), adorner.Point, adorner.Point2, 1))
            {
                paint.Color = Android.Graphics.Color.BlueViolet;
                // Point2 is added to Point, so it acts as an offset: Point (10, 10) and Point2
                // (30, 0) draw a line from (10, 10) to (40, 10).
                canvas.DrawLine((float)adorner.Point.X, (float)adorner.Point.Y, (float)(adorner.Point2.X + adorner.Point.X), (float)(adorner.Point2.Y + adorner.Point.Y), paint.Paint);
            }
        }
    }
}
