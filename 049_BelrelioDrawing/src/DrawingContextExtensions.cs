/*
 * Builds pens, fonts and shadows from element style properties and adds convenience drawing
 * operations on top of IDrawingContext. Text with a background is drawn as a filled rectangle
 * followed by the text. Polygons and polylines become a DrawingPathGeometry drawn through
 * DrawGeometry, and uniform image scaling is computed here before the plain DrawImage call. Text
 * on a path measures each character, asks an IDrawingProcessor for the path point at its running
 * advance, and draws the character rotated to the path tangent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
    public static class DrawingContextExtensions
    {
        public static Pen GetPen(this ISupportStroke element)
        {
            // Caps and joins are always round, whatever the element's other stroke settings.
            return new Pen(element.Stroke, element.StrokeWidth, element.StrokePattern, 0, StrokeCap.Round, StrokeJoin.Round);
        }

        public static Font GetFont(this ISupportText element)
        {
            return new Font(element.FontFamily, element.FontSize, element.IsBold, element.IsItalic, element.IsUnderline, element.IsStrikeThrough);
        }

        public static Shadow GetShadow(this ISupportShadow element)
        {
            // Returns null when the element casts no shadow, so callers have to handle a missing
            // shadow.
            if(element.CastShadow)
            {
                return new Shadow(element.ShadowColor, element.ShadowOffset, element.ShadowBlur, element.ShadowOpacity);
            }
            return null;
        }

        public static void DrawText(this IDrawingContext context,
            string text,
            Rectangle2D bounds,
            VAlign vAlign,
            TextAlign textAlign,
            Font font,
            FillPattern textFill,
            FillPattern textBackground,
            TextFormat textFormat = null)
        {
            // The background is sized to the measured text rather than the whole bounds, and it is
            // drawn first so the text lands on top.
            if(!FillPattern.IsFillTransparent(textBackground))
            {
                Vector2D size = context.MeasureText(text, font, bounds.Size, textFormat);
                // Text measured larger than the bounds is cut back to them, so the background
                // never leaves the box.
                size.X = Math.Min(bounds.Size.X, size.X);
                size.Y = Math.Min(bounds.Size.Y, size.Y);
                // The alignment factor places the box inside the free space: with bounds at X 10
                // and width 100, text 40 wide and a factor of 0.5, x = 10 + 60 * 0.5 = 40.
                double x = bounds.Location.X + (bounds.Size.X - size.X) * DrawingUtilities.TextAlignToDouble(textAlign);
                double y = bounds.Location.Y + (bounds.Size.Y - size.Y) * DrawingUtilities.VAlignToDouble(vAlign);

                context.DrawRectangle(new Vector2D(x, y), size, 0, textBackground, null);
            }
            // This resolves to the interface method, which has no background parameter, so the
            // call does not recurse.
            context.DrawText(text, bounds, vAlign, textAlign, font, textFill, textFormat);
        }

        public static void DrawText(this IDrawingContext context,
            string text,
            Vector2D position,
            TextAlign textAlign,
            Vector2D textPivot,
            Font font,
            FillPattern textFill,
            FillPattern textBackground = null,
            TextFormat format = null)
        {
            Vector2D size = context.MeasureText(text, font, format);
            // The pivot scales the text size per axis: position (100, 50), size (40, 10) and pivot
            // (0.5, 1) give a top-left of (80, 40).
            Vector2D location = position - size.MultiplyComponents(textPivot);
            if(!FillPattern.IsFillTransparent(textBackground))
            {
                context.DrawRectangle(location, size, 0, textBackground, null);
            }
            context.DrawText(text, location, textAlign, font, textFill, format);
        }

        public static void DrawPolygon(this IDrawingContext context, IEnumerable<Vector2D> points, FillPattern fill, Pen pen)
        {
            // The points are copied once, so the sequence is enumerated a single time; with fewer
            // than two points nothing is drawn.
            List<Vector2D> corners = points.ToList();
            if(corners.Count <= 1)
            {
                return;
            }
            DrawingPathGeometry geometry = new DrawingPathGeometry(corners[0], true, true);
            for(int i = 1;i < corners.Count;i++)
            {
                geometry.AddLine(corners[i]);
            }
            // A final line back to the first corner closes the outline.
            geometry.AddLine(corners[0]);

            context.DrawGeometry(geometry, fill, pen);
        }

        public static void DrawPolyline(this IDrawingContext context, IEnumerable<Vector2D> points, Pen pen)
        {
            List<Vector2D> corners = points.ToList();
            if(corners.Count <= 1)
            {
                return;
            }
            // Same construction as DrawPolygon, but with both flags false, no closing segment and
            // no fill.
            DrawingPathGeometry geometry = new DrawingPathGeometry(corners[0], false, false);
            for(int i = 1;i < corners.Count;i++)
            {
                geometry.AddLine(corners[i]);
            }

            context.DrawGeometry(geometry, null, pen);
        }

        public static void DrawImage(this IDrawingContext context, ImageData image, Vector2D location, Vector2D size, PictureScaleMode mode)
        {
            // Uniform mode fits the image inside the box while keeping its aspect ratio, then
            // centres it. For example, a 400 x 100 image in a 200 x 100 box gives scales 0.5 and
            // 1, so the scale is 0.5, the size is 200 x 50 and the location is offset by (100, 50)
            // - (100, 25) = (0, 25).
            if(mode == PictureScaleMode.Uniform)
            {
                Vector2D imageSize = context.MeasureImage(image).Size;
                // A near-zero image dimension gives a scale of 0, which makes the minimum 0, and
                // the image is then drawn with zero size.
                double scale1 = Math.Abs(imageSize.X) > 1e-9 ? size.X / imageSize.X : 0;
                double scale2 = Math.Abs(imageSize.Y) > 1e-9 ? size.Y / imageSize.Y : 0;
                double scale = Math.Min(scale1, scale2);

                location = location + size / 2 - imageSize * scale / 2;
                size = imageSize * scale;

                context.DrawImage(image, location, size);
            }
            else
            {
                // Every other mode draws into the given box unchanged.
                context.DrawImage(image, location, size);
            }
        }

        /// <summary>
        /// Holds the measurement and path position of one character, gathered in the first pass of
        /// DrawTextOnPath.
        /// </summary>
        private struct CharInfo
        {
            public string character;
            public Vector2D size;
            public Font font;
            public PathPointAtLenght point;
            public double distance;
        }

        public static void DrawTextOnPath(this IDrawingContext context, string text, DrawingGeometry path, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, TextFormat format = null)
        {
            // The context must be a VisualDrawingContext, or the cast yields null and reading
            // TextMeasure throws. If its measurer is not an IDrawingProcessor, nothing is drawn.
            IDrawingProcessor handler = ((context as VisualDrawingContext).TextMeasure as IDrawingProcessor);
            if(handler != null)
            {
                double length = 0;
                double total = 0;
                var charInfo = new DrawingContextExtensions.CharInfo[text.Length];
                for(int i = 0;i < text.Length;i++)
                {
                    charInfo[i].character = text[i].ToString();
                    charInfo[i].size = context.MeasureText(charInfo[i].character, font);
                    // Each character is anchored at the path point found at the summed widths of
                    // the characters before it: widths 5 and 7 put the first character at length 0
                    // and the second at 5.
                    charInfo[i].point = handler.GetPathPointAtLenght(path, total);
                    length += charInfo[i].size.X;
                    total += charInfo[i].size.X;
                }
                for(int i = 0;i < text.Length;i++)
                {
                    PathPointAtLenght point = charInfo[i].point;
                    // Rotating about the anchor by the tangent angle lines the character up with
                    // the path; each transform is popped before the next character is drawn.
                    context.StartTransform(AffineTransform.CreateRotateTransform(point.Position, point.Tangent.Angle));
                    context.DrawText(charInfo[i].character, point.Position, TextAlign.Left, font, textFill);
                    context.EndTransform();
                }
            }
        }
    }
}
