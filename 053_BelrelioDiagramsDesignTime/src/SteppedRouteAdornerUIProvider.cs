/*
 * Draws the drag handles of a stepped route as small green rounded bars whose orientation comes
 * from the style string returned by GetStyle. MoveY styles give a wide, short bar, and MoveX
 * styles give a narrow, tall one. The Secondary variants keep the same shape but use light green.
 * HitAdorner tests against the same bar, and GetRadius returns 0.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.DesignTime;

namespace Belrelio.Diagrams.DesignTime
{
    [AdornerUIProvider(typeof(SteppedRouteAdorner))]
    public class SteppedRouteAdornerUIProvider : PointAdornerUIProviderBase<SteppedRouteAdorner>
    {
        private Rectangle2D GetRectangle(SteppedRouteAdorner adorner)
        {
            // Any style other than the four cases below keeps this default-constructed rectangle.
            Rectangle2D rectangle = new Rectangle2D();
            // Both sizes are ints, so halving them is integer division; if touchSize were 5, the
            // bar would be offset by 2, not 2.5.
            int size = ToPixel(3);
            int touchSize = ToPixel(1.2);
            switch (adorner.GetStyle())
            {
                // MoveY gives a bar size wide and touchSize tall, centred on Point.
                case "MoveY":
                    rectangle = new Rectangle2D(new Vector2D(adorner.Point.X - size / 2, adorner.Point.Y - touchSize / 2), new Vector2D(size, touchSize));
                    break;
                // MoveX swaps the two sizes, giving a bar touchSize wide and size tall.
                case "MoveX":
                    rectangle = new Rectangle2D(new Vector2D(adorner.Point.X - touchSize / 2, adorner.Point.Y - size / 2), new Vector2D(touchSize, size));
                    break;
                case "MoveYSecondary":
                    rectangle = new Rectangle2D(new Vector2D(adorner.Point.X - size / 2, adorner.Point.Y - touchSize / 2), new Vector2D(size, touchSize));
                    break;
                case "MoveXSecondary":
                    rectangle = new Rectangle2D(new Vector2D(adorner.Point.X - touchSize / 2, adorner.Point.Y - size / 2), new Vector2D(touchSize, size));
                    break;
            }

            return rectangle;
        }

        protected override void Draw(SteppedRouteAdorner adorner, Android.Graphics.Canvas canvas)
        {
            using (var rect = GetRectangle(adorner).AsRectF())
            {
                using (var paint = GPaint.NewPaint())
                {
                    paint.SetStyle(Android.Graphics.Paint.Style.FillAndStroke);
                    paint.Color = Android.Graphics.Color.Green;
                    // Secondary styles share the primary geometry, and only the colour marks them
                    // apart.
                    if (adorner.GetStyle().EndsWith("Secondary"))
                    {
                        paint.Color = Android.Graphics.Color.LightGreen;
                    }

                    canvas.DrawRoundRect(rect, (float)ToPixel(0.5), (float)ToPixel(0.5), paint.Paint);
                }
            }
        }

        protected override Adorner HitAdorner(SteppedRouteAdorner adorner, Rectangle2D rectangle)
        {
            // The query rectangle is intersected with the drawn bar, so only a touch on the bar
            // itself selects the handle.
            if ((rectangle & GetRectangle(adorner)) != Rectangle2D.Empty)
            {
                return adorner;
            }
            return null;
        }

        protected override float GetRadius(SteppedRouteAdorner adorner)
        {
            // A radius of 0 leaves the rectangle from GetRectangle as the handle's only drawn and
            // hit area in this class.
            return 0;
        }
    }
}
