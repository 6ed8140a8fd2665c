/*
 * Shows an element's hyperlink URL as a boxed text label centred on the adorner's ViewPoint. When
 * the URL is null or empty, nothing is drawn and the label can't be hit. Draw and HitAdorner
 * rebuild the same rectangle with the same text size, so the hit area matches the label. A click
 * resolves an IUrlNavigateService from the container and hands it the URL.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Drawing.DesignTime;

namespace Belrelio.Diagrams.DesignTime
{
    /// <summary>
    /// Lets the host decide how a URL is opened; LinkAdornerUIProvider calls it when its label is
    /// clicked.
    /// </summary>
    public interface IUrlNavigateService
    {
        void Navigate(string url);
    }

    [AdornerUIProvider(typeof(Belrelio.Drawing.LinkAdorner))]
    public class LinkAdornerUIProvider : AdornerUIProvider<Belrelio.Drawing.LinkAdorner>
    {
        /// <summary>
        /// Width is the measured text plus 4 units, 2 on each side. Height is Bottom minus Ascent,
        /// where Ascent is negative so the difference is the full line height, plus 2 units.
        /// Setting left alignment here means the x passed to DrawText in Draw is the text's left
        /// edge.
        /// </summary>
        private Android.Graphics.RectF GetTextRectangle(LinkAdorner adorner, GPaint paint, String text, Android.Graphics.Paint.FontMetrics fm)
        {
            paint.TextAlign = Android.Graphics.Paint.Align.Left;
            var height = fm.Bottom - fm.Ascent + ToPixel(2);
            float width = paint.MeasureText(text) + ToPixel(4);
            return new Rectangle2D(adorner.ViewPoint.X - width / 2, adorner.ViewPoint.Y - height / 2, (double)width, (double)height).AsRectF();
        }

        protected override void Draw(LinkAdorner adorner, Android.Graphics.Canvas canvas)
        {
            String url = ((Element)adorner.Element).Hyperlink?.Url;
            if (!String.IsNullOrEmpty(url))
            {
                using (var paint = GPaint.NewPaint())
                {
                    // The text size must match the one in HitAdorner; otherwise the hit box would
                    // differ from the drawn box.
                    paint.TextSize = (float)ToPixel(4);
                    var fm = paint.GetFontMetrics();
                    using (var rect = GetTextRectangle(adorner, paint, url, fm))
                    {
                        paint.SetStyle(Android.Graphics.Paint.Style.Fill);
                        paint.Color = Android.Graphics.Color.White;
                        canvas.DrawRoundRect(rect, 5, 5, paint.Paint);
                        paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                        paint.Color = Android.Graphics.Color.Blue;
                        canvas.DrawRoundRect(rect, 5, 5, paint.Paint);
                        paint.SetStyle(Android.Graphics.Paint.Style.FillAndStroke);
                        paint.Color = Android.Graphics.Color.Violet;
                        // The x is the box's left edge plus the 2-unit padding. Subtracting the
                        // negative Ascent from the top plus 1 unit puts the baseline so the
                        // tallest glyphs start 1 unit below the box top.
                        canvas.DrawText(url, rect.Left + ToPixel(2), rect.Top + ToPixel(1) - fm.Ascent, paint.Paint);
                    }
                }
            }
        }

        protected override Adorner HitAdorner(LinkAdorner adorner, Rectangle2D rectangle)
        {
            String url = ((Element)adorner.Element).Hyperlink?.Url;
            if (!String.IsNullOrEmpty(url))
            {
                using (var paint = GPaint.NewPaint())
                {
                    paint.TextSize = (float)ToPixel(4);
                    var fm = paint.GetFontMetrics();
                    using (var textRect = GetTextRectangle(adorner, paint, url, fm))
                    {
                        using (var hitRect = rectangle.AsRectF())
                        {
                            // Android's RectF.Intersect reports whether the rectangles overlap and
                            // shrinks textRect to the overlap; textRect is discarded straight
                            // after.
                            if (textRect.Intersect(hitRect))
                            {
                                return adorner;
                            }
                        }
                    }
                }
            }
            return null;
        }

        protected override void Click(LinkAdorner adorner, Rectangle2D hitRectangle)
        {
            var svc = base.Container.Resolve<IUrlNavigateService>();
            // If the container supplies no navigation service, the click does nothing.
            if (svc != null)
            {
                var url = ((Element)adorner.Element).Hyperlink?.Url;
                svc.Navigate(url);
            }
        }
    }
}
