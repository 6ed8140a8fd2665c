using Android;

namespace Belrelio.Drawing.DesignTime
{
    /// <summary>
    /// Green point handle; the OffsetSubPoint style draws the circle offset down and right from the
    /// point with a line joining them.
    /// </summary>
    [AdornerUIProvider(typeof(PointAdorner))]
    public class PointAdornerUIProvider : PointAdornerUIProviderBase<PointAdorner>
    {
        private const int LineLength = 5;

        static Android.Graphics.Color color = Android.Graphics.Color.Green;
        protected override Android.Graphics.Color Color
        {
            get { return color; }
        }

        protected override float GetRadius(PointAdorner adorner)
        {
            return ToPixel(1.5);
        }

        protected override void Draw(PointAdorner adorner, Android.Graphics.Canvas canvas)
        {

            // In OffsetSubPoint style the knob sits 5 mm right and 5 mm down from the point, joined
            // to it by a blue line; other styles use the base circle. The engine's ViewPoint of this
            // style already holds its own offset, so the point is the model point in view.
            if (adorner.AdornerStyle == PointAdornerStyle.OffsetSubPoint)
            {
                var point = adorner.ViewModel.ToView(adorner.Point);
                using (GPaint paint = GPaint.NewPaint())
                {
                    canvas.Save();

                    paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                    paint.Color = Android.Graphics.Color.Blue;
                    canvas.DrawLine((float)point.X, (float)point.Y,
                        (float)point.X + ToPixel(5), (float)point.Y + ToPixel(5), paint.Paint);

                    paint.SetStyle(Android.Graphics.Paint.Style.FillAndStroke);
                    if (adorner.IsPointerOver)
                        paint.Color = HighitedColor;
                    else
                        paint.Color = Color;

                    if (!adorner.IsPressed)
                        paint.Alpha = (128);
                    else
                        paint.Alpha = (176);

                    canvas.DrawCircle((float)point.X + ToPixel(5), (float)point.Y + ToPixel(5),
                        GetRadius(adorner), paint.Paint);
                    paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                    paint.Color = Android.Graphics.Color.White;
                    canvas.DrawCircle((float)point.X + ToPixel(5), (float)point.Y + ToPixel(5),
                        GetRadius(adorner), paint.Paint);
                    canvas.Restore();
                }
            }
            else
                base.Draw(adorner, canvas);


        }

        /// <summary>
        /// Hit bounds are offset by the same 5 mm as the drawn knob.
        /// </summary>
        protected override Adorner HitAdorner(PointAdorner adorner, Rectangle2D rectangle)
        {
            if (adorner.AdornerStyle == PointAdornerStyle.OffsetSubPoint)
            {
                var point = adorner.ViewModel.ToView(adorner.Point);
                float radius = GetRadius(adorner);
                // A square of twice the radius centred on the point plus (5 mm, 5 mm).
                var ellipseBounds = new Rectangle2D(point + new Vector2D(ToPixel(5), ToPixel(5)) - new Vector2D(radius, radius),
                    new Vector2D(2 * radius, 2 * radius));

                if ((ellipseBounds & rectangle) != Rectangle2D.Empty)
                    return adorner;
                else
                    return null;
            }
            else
                return base.HitAdorner(adorner, rectangle);
        }
    }
}
