/*
 * Outlines a border adorner's rectangle from Point to Point + Size. HitAdorner returns null, so
 * the border can never be clicked.
 */
using System.Xml.Linq;
using System.Drawing;

namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(BorderAdorner))]
    public class BorderAdornerUIProvider : AdornerUIProvider<BorderAdorner>
    {
        protected override void Draw(BorderAdorner adorner, Android.Graphics.Canvas canvas)
        {
            using (var paint = AndroidGraphicsConverters.AsPaint(new Pen(FillPattern.Blue, 1, LinePattern.Dot), adorner.Point, adorner.Point, 1))
            {
                // Red is assigned after AsPaint has built the paint from the dotted pen, so red is
                // the colour the rectangle is drawn with.
                paint.Color = Android.Graphics.Color.Red;
                canvas.DrawRect((float)adorner.Point.X, (float)adorner.Point.Y, (float)(adorner.Point.X + adorner.Size.X),
                    (float)(adorner.Point.Y + adorner.Size.Y), paint.Paint);
            }
        }



        protected override Adorner HitAdorner(BorderAdorner adorner, Rectangle2D rectangle)
        {
            return null;
        }

    }
}
