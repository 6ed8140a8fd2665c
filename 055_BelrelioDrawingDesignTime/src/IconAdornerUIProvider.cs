/*
 * Draws a round icon button for an outside adorner and hit-tests it by its square bounds.
 * GetBounds centres a square of 1.25 times IconSize on ViewPoint, and both Draw and HitAdorner use
 * it, so the drawn button matches the clickable area. Subclasses supply only the glyph text and
 * the normal and pressed colours.
 */
using Android;
using Android.Graphics;
using Belrelio;
using Belrelio.Core;
using Belrelio.Drawing.DesignTime;

namespace Belrelio.Drawing.DesignTime
{
    public abstract class IconAdornerUIProvider<T> : AdornerUIProvider<T> where T : OutsideAdorner
    {
        public abstract Android.Graphics.Color PressedColor { get; }
        public abstract Android.Graphics.Color BackgroundColor { get; }
        public abstract string IconText { get; }

        protected Vector2D IconSize
        {
            get { return new Vector2D(AndroidConvert.Dp(30), AndroidConvert.Dp(30)); }
        }

        protected override void Draw(T adorner, Android.Graphics.Canvas canvas)
        {
                using (GPaint paint = GPaint.NewPaint())
                using (RectF rectangle = GraphicsConverters.AsRectF(GetBounds(adorner)))
                {
                    paint.Color = Android.Graphics.Color.White;
                    paint.SetStyle(Paint.Style.Fill);
                    // Layers are drawn in order: a white disc 0.5 mm wider than the button, then
                    // the coloured disc over it leaving a white rim, then a light grey outline on
                    // that rim, then the glyph on top. The bounds are square, so half the height
                    // is also half the width.
                    canvas.DrawCircle(rectangle.Left + rectangle.Height() / 2, rectangle.Top + rectangle.Width() / 2, rectangle.Height() / 2 + ToPixel(0.5),
                        paint.Paint);
                    if (adorner.IsPressed)
                        paint.Color = PressedColor;
                    else
                        paint.Color = BackgroundColor;
                    canvas.DrawCircle(rectangle.Left + rectangle.Height() / 2, rectangle.Top + rectangle.Width() / 2, rectangle.Height() / 2,
                        paint.Paint);
                    paint.SetStyle(Paint.Style.Stroke);
                    paint.Color = Android.Graphics.Color.LightGray;
                    canvas.DrawCircle(rectangle.Left + rectangle.Height() / 2, rectangle.Top + rectangle.Width() / 2, rectangle.Height() / 2 + ToPixel(0.5),
                        paint.Paint);

                    paint.Color = Android.Graphics.Color.White;
                    paint.SetStyle(Paint.Style.FillAndStroke);
                    paint.Paint.SetTypeface(CustomFonts.GetFont("grapholiteicons"));
                    paint.TextSize = AndroidConvert.Dp(20);
                    // Both offsets are (side minus Dp(20)) / 2. For a 75 px side and Dp(20) = 40,
                    // the glyph starts 17.5 px from the left edge and its baseline sits 17.5 px
                    // above the bottom.
                    canvas.DrawText(IconText, rectangle.Left + (rectangle.Width() - AndroidConvert.Dp(20)) / 2, rectangle.Bottom - (rectangle.Width() - AndroidConvert.Dp(20)) / 2, paint.Paint);
                }
        }

        private Rectangle2D GetBounds(T adorner)
        {
            // Example: if Dp(30) is 60, the side is 75 and the top-left corner is ViewPoint minus
            // (37.5, 37.5).
            return new Rectangle2D(adorner.ViewPoint - IconSize * 1.25 / 2, IconSize * 1.25);
        }

        protected override Adorner HitAdorner(T adorner, Rectangle2D rectangle)
        {
            if ((GetBounds(adorner) & rectangle) != Rectangle2D.Empty)
                return adorner;
            return null;
        }
    }
}
