/*
 * Paints the lasso rectangle from the adorner's Bounds as a fill followed by an outline in a
 * second colour. It never reports a hit, so clicks are not taken by it.
 */
using Android;
using Belrelio.Drawing.DesignTime;

namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(SelectionLassoAdorner))]
    public class SelectionLassoAdornerUIProvider : AdornerUIProvider<SelectionLassoAdorner>
    {
        protected override void Draw(SelectionLassoAdorner adorner, Android.Graphics.Canvas canvas)
        {
            using (var paint = GPaint.NewPaint())
            {
                paint.Color = Android.Graphics.Color.ParseColor("#4C14BEE4");
                paint.SetStyle(Android.Graphics.Paint.Style.Fill);
                using (var rect = AndroidGraphicsConverters.AsRect(adorner.Bounds))
                {
                    // The fill goes first so that the outline drawn next, over the same Rect,
                    // stays visible on top; the paint's style is switched in between.
                    canvas.DrawRect(rect, paint.Paint);
                    paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                    paint.Color = Android.Graphics.Color.ParseColor("#FF0068FF");
                    canvas.DrawRect(rect, paint.Paint);
                }
            }
        }

        protected override Adorner HitAdorner(SelectionLassoAdorner adorner, Rectangle2D rectangle)
        {
            return null;
        }
    }
}
