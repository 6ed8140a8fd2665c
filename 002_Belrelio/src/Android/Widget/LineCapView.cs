/*
 * Previews a line cap: it paints a white box with a black border and, when LineCap is set, a
 * 30-pixel horizontal tail with the cap drawn at one end. When Start is true the cap goes at the
 * left end at 180 degrees; otherwise it goes at the right end at 0 degrees.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Belrelio;
using Belrelio.Drawing;

namespace Android.Widget
{
    public class LineCapView : View
    {
        public LineCapView(Context context, IAttributeSet attrs = null) : base(context)
        {
            SetMinimumHeight(AndroidConvert.Dp(40));
            SetLayerType(LayerType.Software, null);
        }

        public bool Start { get; set; }

        public LineCap LineCap { get; set; }

        public override void Draw(Canvas canvas)
        {
            using (DrawingContext drawingContext = new DrawingContext(canvas))
            {
                drawingContext.DrawRectangle(new Vector2D(0, 0), new Vector2D(Width, Height), 0.0, FillPattern.White, Pen.Black);
                if (LineCap != null)
                {
                    const int baseAngle = 0;

                    var angle = Start ? baseAngle + 180 : baseAngle;

                    // Both branches draw the same centered tail, and only the end that receives
                    // the cap changes. For Width 100, integer division puts the tail from x 35 to
                    // 65, with the cap at 35 when Start is true and at 65 otherwise.
                    Vector2D startPoint = new Vector2D((Width - 30) / 2, Height / 2);
                    if (Start)
                    {
                        // left tail
                        drawingContext.DrawLine(startPoint, startPoint + new Vector2D(30, 0), Pen.Black);
                    }
                    else
                    {
                        // right tail
                        startPoint = new Vector2D((Width + 30) / 2, Height / 2);
                        drawingContext.DrawLine(startPoint - new Vector2D(30, 0), startPoint, Pen.Black);
                    }

                    LineCap.Draw(drawingContext, startPoint, angle, FillPattern.Black, 1);
                }
            }
        }
    }
}
