/*
 * Draws a text adorner as a white caption on a filled rounded box centered on the adorner's point,
 * sized from the measured text plus padding. It never reports a hit.
 */
namespace Belrelio.Drawing.DesignTime.Android.DesignTime
{
	using Belrelio.Drawing.DesignTime.Android;
	using global::Android.Graphics;
	using Belrelio.Drawing.Design;
	using Belrelio.Drawing.Design.Interaction;
	using Belrelio.Drawing.Android;
	[AdornerUIProvider(typeof(TextAdornerBase))]
	public class TextAdornerBaseUIProvider : AdornerUIProvider<TextAdornerBase>
	{
		protected override void Draw(TextAdornerBase adorner, global::Android.Graphics.Canvas canvas)
		{
			using (GPaint paint = GPaint.NewPaint())
			{
				paint.TextSize = ToPixel(4);
				paint.TextAlign = Paint.Align.Left;
				Paint.FontMetrics fm = paint.GetFontMetrics();
				// Height is the font's line height (bottom minus ascent) plus 2 units of padding.
				// Width adds 4 units, 2 on each side of the text.
				float height = fm.Bottom - fm.Ascent + ToPixel(2);
				float width = paint.MeasureText(adorner.Text) + ToPixel(4);
				// Subtracting half the width and height centers the box on adorner.Point.
				global::Android.Graphics.RectF rect = AndroidGraphicsConverters.AsRectF(new Rectangle2D(adorner.Point.X - width / 2, adorner.Point.Y - height / 2, width, height));
				try
				{
					paint.Color = global::Android.Graphics.Color.ParseColor("#80101010");
					canvas.DrawRoundRect(rect, 5, 5, paint.Paint);
					paint.Color = global::Android.Graphics.Color.White;
					// Ascent is negative, so subtracting it places the baseline low enough that
					// the glyph tops sit 1 unit under the box top.
					canvas.DrawText(adorner.Text, rect.Left + ToPixel(2), rect.Top + ToPixel(1) - fm.Ascent, paint.Paint);
				}
				finally
				{
					// Releases the native RectF even when drawing throws.
					rect.Dispose();
				}
			}
		}

		protected override Adorner HitAdorner(TextAdornerBase adorner, Rectangle2D rectangle)
		{
			// Returning null means this adorner is never picked by hit testing.
			return null;
		}

	}
}
