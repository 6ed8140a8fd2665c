/*
 * Previews one element style as a padded box: a rectangle in the style's fill and stroke, with the
 * style name drawn in the style's font. Drawing goes through a sketch-style context when the style
 * asks for it, and the view has a blue background while activated.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

using Belrelio.Core;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Android.Widget
{
    public class StyleView : BView, IItemView<Belrelio.Diagrams.ElementStyle>
    {
        public StyleView(Context context, IAttributeSet attrs = null)
            : base(context, attrs)
        {
            // Sizes are given in dp and converted to pixels: a minimum of 100 by 40 dp with 5 dp
            // padding on every side.
            SetMinimumHeight(Belrelio.AndroidConvert.Dp(40));
            SetMinimumWidth(Belrelio.AndroidConvert.Dp(100));
            SetLayerType(LayerType.Software, null);
            this.SetPadding(Belrelio.AndroidConvert.Dp(5), Belrelio.AndroidConvert.Dp(5), Belrelio.AndroidConvert.Dp(5), Belrelio.AndroidConvert.Dp(5));
        }

        ElementStyle val;

        public ElementStyle Value
        {
            get
            {
                return val;
            }
            set
            {
                // Listeners are told and the view is redrawn only on a real change.
                if (val != value)
                {
                    val = value;
                    RaisePropertyChanged("Value");
                    this.Invalidate();
                }
            }
        }

        public override void Draw(Canvas canvas)
        {
            // Only instances of exactly ElementStyle are drawn; subclasses and null draw nothing.
            if (Value != null && this.Value.GetType() == typeof(ElementStyle))
            {
                using (var gc = new DrawingContext(canvas))
                {
                    Rect r = new Rect();
                    if (this.Activated)
                    {
                        canvas.DrawColor(Android.Graphics.Color.Blue);
                    }
                    this.GetDrawingRect(r);


                    // This is the inner rectangle after padding; for example, a 300 by 120 px view
                    // with 15 px padding on each side gives (15, 15) with size 270 by 90.
                    var rect = new Belrelio.Rectangle2D(
                        r.Left + PaddingLeft,
                        r.Top + PaddingTop,
                        r.Width() - PaddingRight - PaddingLeft,
                        r.Height() - PaddingTop - PaddingBottom);

                    Belrelio.Drawing.IDrawingContext dc = gc;

                    if (Value.IsSketch)
                    {
                        // Sketch styles route the same drawing calls through a wrapper around gc.
                        dc = new SketchDrawingContext(gc);
                    }

                    dc.DrawRectangle(rect.Location, rect.Size, 0, Value.Fill, new Pen(Value.Stroke, Value.StrokeWidth, Value.StrokePattern));
                    // The style's font size is treated as dp and converted to pixels.
                    dc.DrawText(Value.Name, rect, VAlign.Center, TextAlign.Center, new Belrelio.Drawing.Font(Value.FontFamily, Belrelio.AndroidConvert.Dp(Value.FontSize), Value.IsBold, Value.IsItalic), Value.TextFill, Value.TextBackground);
                }
            }
        }
    }
}
