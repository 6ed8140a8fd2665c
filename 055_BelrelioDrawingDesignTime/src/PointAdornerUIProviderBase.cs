/*
 * Base for handles drawn as a circle at the adorner's ViewPoint, with a radius each subclass gives
 * through GetRadius. Draw and HitAdorner both read that radius. The public Click overload taps the
 * adorner at its ViewPoint with no hit test.
 */
using Android;

namespace Belrelio.Drawing.DesignTime
{
    public abstract class PointAdornerUIProviderBase<T> : AdornerUIProvider<T> where T : PointAdornerBase
    {
        protected abstract float GetRadius(T adorner);

        protected virtual Android.Graphics.Color Color
        {
            get { return Android.Graphics.Color.Blue; }
        }

        protected virtual Android.Graphics.Color HighitedColor
        {
            get { return Android.Graphics.Color.LightBlue; }
        }

        public void Click(T adorner)
        {
            adorner.PointerDown(new MouseData(adorner.ViewPoint));
            adorner.PointerUp(new MouseData(adorner.ViewPoint));
        }

        protected override void Draw(T adorner, Android.Graphics.Canvas canvas)
        {
            using (GPaint paint = GPaint.NewPaint())
            {
                canvas.Save();
                paint.SetStyle(Android.Graphics.Paint.Style.FillAndStroke);
                // Pointer-over is checked before IsLocked, so a locked handle under the pointer
                // still shows the highlight colour.
                if (adorner.IsPointerOver)
                    paint.Color = HighitedColor;
                else if (adorner.IsLocked)
                    paint.Color = Android.Graphics.Color.LightGray;
                else
                    paint.Color = Color;

                // Alpha is 128 while idle and 176 while pressed, so a pressed handle's fill looks
                // more solid.
                if (!adorner.IsPressed)
                    paint.Alpha = (128);
                else
                    paint.Alpha = (176);

                canvas.DrawCircle((float)adorner.ViewPoint.X, (float)adorner.ViewPoint.Y, GetRadius(adorner), paint.Paint);
                paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                paint.Color = Android.Graphics.Color.White;
                canvas.DrawCircle((float)adorner.ViewPoint.X, (float)adorner.ViewPoint.Y, GetRadius(adorner), paint.Paint);
                canvas.Restore();
            }
        }

        protected override Adorner HitAdorner(T adorner, Rectangle2D rectangle)
        {
            float radius = GetRadius(adorner);
            // The test uses the circle's bounding square, so its corners outside the circle still
            // count as hits. For example, radius 10 at (100, 50) gives a square from (90, 40) that
            // is 20 by 20.
            var ellipseBounds = new Rectangle2D(adorner.ViewPoint - new Vector2D(radius, radius), new Vector2D(2 * radius, 2 * radius));
            if ((ellipseBounds & rectangle) != Rectangle2D.Empty)
                return adorner;
            else
                return null;
        }
    }
}
