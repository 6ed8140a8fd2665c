/*
 * Draws a snap guide as a line from Start to End, with two cap lines at each end when ShowCaps is
 * set, all in a canvas translated by Point − (End − Start) / 2. It never reports a hit.
 */
using System.Drawing;
using Android;
using Belrelio;
using Belrelio.Drawing.DesignTime;

namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(SnapAdorner))]
    public class SnapAdornerUIProvider : AdornerUIProvider<SnapAdorner>
    {
        protected override void Draw(SnapAdorner adorner, Android.Graphics.Canvas canvas)
        {
            using (GPaint paint = GPaint.NewPaint())
            {
                paint.Color = Android.Graphics.Color.ParseColor("#FF0041B2");
                paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                paint.StrokeWidth = 2;

                canvas.Save();
                // The segment's midpoint lands at Point + Start. With Start (0, 0), End (20, 0)
                // and Point (100, 50), the offset is (90, 50) and the line runs from (90, 50) to
                // (110, 50).
                PointF off = AndroidConvert.AsPointF(adorner.Point - (adorner.End - adorner.Start) / 2);
                canvas.Translate(off.X, off.Y);
                PointF stt = AndroidConvert.AsPointF(adorner.Start);
                PointF end = AndroidConvert.AsPointF(adorner.End);
                canvas.DrawLine(stt.X, stt.Y, end.X, end.Y, paint.Paint);

                if (adorner.ShowCaps)
                {
                    PointF stc1 = AndroidConvert.AsPointF(adorner.StartCap1);
                    PointF stc2 = AndroidConvert.AsPointF(adorner.StartCap2);
                    PointF enc1 = AndroidConvert.AsPointF(adorner.EndCap1);
                    PointF enc2 = AndroidConvert.AsPointF(adorner.EndCap2);

                    // Cap lines run from each endpoint to its two cap points, in the same
                    // translated space as the main line.
                    canvas.DrawLine(stt.X, stt.Y, stc1.X, stc1.Y, paint.Paint);
                    canvas.DrawLine(stt.X, stt.Y, stc2.X, stc2.Y, paint.Paint);
                    canvas.DrawLine(end.X, end.Y, enc1.X, enc1.Y, paint.Paint);
                    canvas.DrawLine(end.X, end.Y, enc2.X, enc2.Y, paint.Paint);
                }

                // Restore removes the translation so that later adorners on this canvas are not
                // shifted.
                canvas.Restore();
            }
        }

        protected override Adorner HitAdorner(SnapAdorner adorner, Rectangle2D rectangle)
        {
            return null;
        }
    }
}
