/*
 * Extension methods converting between the drawing library's types and SkiaSharp's: geometry to
 * and from paths, points, rectangles, colors, transforms, images, fonts and paints. Fill and
 * stroke paints start from one antialiased paint and hand the pattern to FillConverter; font
 * paints resolve a typeface through CustomFonts before the system. Reading a path walks its verbs
 * and rebuilds one path geometry per contour inside a group.
 */
using System;
using SkiaSharp;

namespace Belrelio.Drawing.Skia
{
    //Конвертер элемента графики
    public static class GraphicsConverters
    {
        //Конвертер для геометрии
        public static SKPath AsSKPath(this DrawingGeometry geometry)
        {
            return GeometryBuilder.BuildGeometry(geometry);
        }

        public static Vector2D AsVector2D(this SKPoint point)
        {
            return new Vector2D(point.X, point.Y);
        }

        public static DrawingGeometry AsDrawingGeometry(this SKPath skPath)
        {
            DrawingGeometryGroup group = new DrawingGeometryGroup();
            DrawingPathGeometry path = new DrawingPathGeometry();
            Vector2D cur = new Vector2D();
            if (skPath != null)
            {
                // The iterator is created with forceClose set, so open contours also report a
                // Close verb.
                using (var iterator = skPath.CreateIterator(true))
                {
                    SKPathVerb res = SKPathVerb.Done;
                    do
                    {
                        // Four points are the most a verb fills; for drawing verbs points[0] holds
                        // the start point and the rest the control and end points.
                        SKPoint[] points = new SKPoint[4];
                        res = iterator.Next(points);
                        switch (res)
                        {
                            case SKPathVerb.Move:
                                {
                                    // Each Move starts a new path geometry and adds it to the
                                    // group, so following segments go to that contour.
                                    cur = points[0].AsVector2D();
                                    path = new DrawingPathGeometry(cur);
                                    group.Add(path);
                                    break;
                                }
                            case SKPathVerb.Line:
                                {
                                    // When the line does not start at the tracked current point,
                                    // both its points are passed as a polyline; otherwise only the
                                    // end point is added. After Close, cur returns to the contour
                                    // start, so a line from there joins directly.
                                    if (cur != points[0].AsVector2D())
                                        path.AddPolyLine(points[0].AsVector2D(), points[1].AsVector2D());
                                    else path.AddLine(new Vector2D(points[1].X, points[1].Y));
                                    cur = points[1].AsVector2D();
                                    break;
                                }
                            case SKPathVerb.Cubic:
                                {
                                    path.AddCubicBezier(points[1].AsVector2D(), points[2].AsVector2D(), points[3].AsVector2D());
                                    cur = points[3].AsVector2D();
                                    break;
                                }
                            case SKPathVerb.Quad:
                                {
                                    path.AddQuadraticBezier(points[1].AsVector2D(), points[2].AsVector2D());
                                    cur = points[2].AsVector2D();
                                    break;
                                }
                            case SKPathVerb.Conic:
                                {
                                    // Power 2 splits the conic into 4 quadratics and 9 points: a
                                    // shared start, then control and end pairs at indices 1-2,
                                    // 3-4, 5-6 and 7-8, which the loop walks by twos.
                                    SKPoint[] quads = SKPath.ConvertConicToQuads(points[0], points[1], points[2], iterator.ConicWeight(), 2);
                                    for (int i = 1; i + 1 < quads.Length; i += 2)
                                        path.AddQuadraticBezier(quads[i].AsVector2D(), quads[i + 1].AsVector2D());
                                    cur = points[2].AsVector2D();
                                    break;
                                }
                            case SKPathVerb.Close:
                                {
                                    path.IsClosed = true;
                                    cur = path.StartPoint;
                                    break;
                                }
                            case SKPathVerb.Done:
                                break;
                        }
                    }
                    while (res != SKPathVerb.Done);
                    // A group is returned only when it holds several contours or one contour with
                    // segments; a lone Move or no verbs gives an empty path geometry.
                    if (group.SubGeometrys.Count > 0)
                        if (group.SubGeometrys.Count > 1 || (group.SubGeometrys[0] is DrawingPathGeometry && (group.SubGeometrys[0] as DrawingPathGeometry).Segments.Count > 0))
                            return group;
                    return new DrawingPathGeometry();
                }
            }
            else return group;
        }

        public static Rectangle2D AsRectangle2D(this SKRect rect)
        {
            return new Rectangle2D(rect.Left, rect.Top, rect.Width, rect.Height);
        }
        //Конвертеры для изображений
        public static SKImage AsSKImage(this ImageData image)
        {
            var bitmap = SKBitmap.Decode(image.ImageStream);
            // A failed decode yields null here, and AsSKBitmap passes that null on to its caller.
            if (bitmap != null)
                return SKImage.FromBitmap(bitmap);
            else return null;
        }

        public static SKBitmap AsSKBitmap(this ImageData image)
        {
            return SKBitmap.Decode(image.ImageStream);
        }
        //Конвертер для точки
        public static SKPoint AsSKPoint(this Vector2D point)
        {
            return new SKPoint((float)point.X, (float)point.Y);
        }
        //Конвертеры для цвета
        public static SKColor AsSKColor(this Color color, double opacity)
        {
            // Opacity scales the color's own alpha and the product is truncated: opacity 0.5 on
            // alpha 255 gives 127.5, stored as 127.
            return new SKColor(color.R, color.G, color.B, (byte)(opacity * color.A));
        }

        public static Color AsColor(this SKColor color)
        {
            return new Color() { R = color.Red, G = color.Green, B = color.Blue, A = color.Alpha };
        }
        //Конвертеры для стилей и заливок
        private static SKPaint CleanSKPaint()
        {
            // Each paint built here starts fresh, so no settings carry over between calls.
            return new SKPaint() { IsAntialias = true };
        }

        public static SKPaint AsSKPaint(this SkiaFill fill)
        {
            var paint = CleanSKPaint();
            FillConverter.SetFill(paint, fill);
            paint.Style = SKPaintStyle.Fill;
            return paint;
        }

        static SKStrokeCap GetStrokeCap(StrokeCap cap)
        {
            switch (cap)
            {
                case StrokeCap.Round:
                    return SKStrokeCap.Round;
                case StrokeCap.Butt:
                    return SKStrokeCap.Butt;
                case StrokeCap.Square:
                    return SKStrokeCap.Square;
                default:
                    // Cap values outside the three mapped ones throw instead of falling back to a
                    // default.
                    throw new NotImplementedException();
            }
        }

        static SKStrokeJoin GetStrokeJoin(StrokeJoin join)
        {
            switch (join)
            {
                case StrokeJoin.Round:
                    return SKStrokeJoin.Round;
                case StrokeJoin.Bevel:
                    return SKStrokeJoin.Bevel;
                case StrokeJoin.Miter:
                    return SKStrokeJoin.Miter;
                default:
                    // As with caps, unmapped join values throw.
                    throw new NotImplementedException();
            }
        }

        public static SKPaint AsSKPaint(this Pen pen, Vector2D start, Vector2D end, double opacity)
        {
            var paint = CleanSKPaint();
            // The stroke pattern is placed in the box from start to end with the given opacity,
            // the same way as a fill.
            SkiaFill fill = new SkiaFill(pen.Stroke, start, end, opacity);
            FillConverter.SetFill(paint, fill);
            paint.Style = SKPaintStyle.Stroke;
            paint.StrokeCap = GetStrokeCap(pen.StrokeCap);
            paint.StrokeJoin = GetStrokeJoin(pen.StrokeJoin);
            paint.StrokeWidth = (float)pen.StrokeWidth;
            if (pen.StrokePattern != null && pen.StrokePattern.DashWidths != null)
            {
                // Dash widths are multiples of the stroke width: widths [2, 1] with width 3 give
                // intervals [6, 3]. The offset is passed as the dash phase without that scaling.
                float[] intervals = new float[pen.StrokePattern.DashWidths.Count];
                for (int i = 0; i < intervals.Length; i++)
                    intervals[i] = (float)(pen.StrokePattern.DashWidths[i] * pen.StrokeWidth);
                paint.PathEffect = SKPathEffect.CreateDash(intervals, (float)pen.StrokePatternOffset);
            }
            return paint;
        }
        //Конвертеры для шрифтов
        public static SKPaint AsSKPaint(this Font font)
        {
            var paint = CleanSKPaint();
            paint.SetFont(font);
            return paint;
        }
        //Конвертеры для геометрии
        public static SKRectI AsSKRectI(this Rectangle2D rect)
        {
            // Edges are truncated toward zero, so 2.7 becomes 2 and -2.7 becomes -2.
            return new SKRectI((int)rect.Left, (int)rect.Top, (int)rect.Right, (int)rect.Bottom);
        }
        //Конвертеры для трансформаций
        public static SKMatrix AsSKMatrix(this AffineTransform transform)
        {
            // Skia keeps the matrix as nine values in row order; the six affine entries fill the
            // first two rows and the last row is fixed to 0, 0, 1.
            return new SKMatrix()
            { Values = new float[] { (float)transform.M00, (float)transform.M01, (float)transform.M02, (float)transform.M10, (float)transform.M11, (float)transform.M12, 0, 0, 1f } };
        }

        public static AffineTransform AsAffineTransform(this SKMatrix matrix)
        {
            float[] values = new float[9];
            matrix.GetValues(values);
            // The first six values are read back in the same order; if the AffineTransform
            // constructor throws, identity is returned.
            try
            {
                return new AffineTransform(values[0], values[1], values[2], values[3], values[4], values[5]);
            }
            catch { return AffineTransform.CreateIdentity(); }
        }

        public static SKRect AsSKRect(this Rectangle2D rect)
        {
            return new SKRect((float)rect.Left, (float)rect.Top, (float)rect.Right, (float)rect.Bottom);
        }

        static SKFontStyle AsSKTypefaceStyle(this Font font)
        {
            // Neither flag gives Normal, italic only gives Italic, bold only gives Bold, and both
            // give BoldItalic.
            if (!font.IsBold && !font.IsItalic)
            {
                return SKFontStyle.Normal;
            }
            else
            {
                if (!font.IsBold)
                {
                    return SKFontStyle.Italic;
                }
                else
                {
                    if (!font.IsItalic)
                    {
                        return SKFontStyle.Bold;
                    }
                    else
                    {
                        return SKFontStyle.BoldItalic;
                    }
                }
            }
        }

        public static SKTypeface AsSKTypeface(this Font font)
        {
            // A registered custom typeface wins by exact family name and is returned whatever the
            // bold or italic flags; otherwise the system is asked for the family in the matching
            // style.
            if (CustomFonts.Fonts.ContainsKey(font.FontFamily))
                return CustomFonts.Fonts[font.FontFamily];
            return SKTypeface.FromFamilyName(font.FontFamily, font.AsSKTypefaceStyle());
        }

        public static void SetFont(this SKPaint paint, Font font)
        {
            paint.Typeface = font.AsSKTypeface();
            paint.TextSize = (float)font.FontSize;
            // Text is laid out linearly with full hinting and without LCD or subpixel rendering,
            // at the font's size.
            paint.IsLinearText = true;
            paint.IsAntialias = true;
            paint.HintingLevel = SKPaintHinting.Full;
            paint.LcdRenderText = false;
            paint.SubpixelText = false;
        }
    }
}
