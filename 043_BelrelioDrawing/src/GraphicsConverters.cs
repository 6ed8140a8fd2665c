/*
 * Extension methods that convert between the library's drawing types and SkiaSharp: geometry to
 * and from SKPath, plus points, colors, rectangles, matrices, images and paints. The paint
 * builders start from an antialiased SKPaint, let FillConverter apply the fill, and then add
 * settings for the fill, stroke or text. Typeface lookup checks the CustomFonts registry before
 * asking the system for a family.
 */
using SkiaSharp;
using System;

namespace Belrelio.Drawing
{
    public static class GraphicsConverters
    {
        public static SKPath AsSKPath(this DrawingGeometry geometry)
        {
            return GeometryBuilder.BuildGeometry(geometry);
        }

        public static Vector2D AsVector2D(this SKPoint point)
        {
            return new Vector2D(point.X, point.Y);
        }

        /// <summary>
        /// Walks the path verb by verb. Each Move starts a new DrawingPathGeometry in a group, and
        /// lastPoint tracks the current point so that a Line can either extend the subpath or start
        /// a polyline.
        /// </summary>
        public static DrawingGeometry AsDrawingGeometry(this SKPath skPath)
        {
            DrawingGeometryGroup geometryGroup = new DrawingGeometryGroup();
            DrawingPathGeometry pathGeometry = new DrawingPathGeometry();
            // Until the first Move, segments go into a path geometry that is not in the group.
            Vector2D lastPoint = new Vector2D();

            // With forceClose set to true, the Skia iterator also reports a Close for open
            // contours, so every subpath returned here is marked closed.
            using (SKPath.Iterator iterator = skPath.CreateIterator(true))
            {
                SKPathVerb point = SKPathVerb.Done;
                do
                {
                    // The iterator fills up to four points, and for segment verbs index 0 holds
                    // the segment's start point.
                    SKPoint[] points = new SKPoint[4];
                    point = iterator.Next(points);

                    switch (point)
                    {
                        case SKPathVerb.Move:
                            lastPoint = points[0].AsVector2D();
                            pathGeometry = new DrawingPathGeometry(lastPoint);
                            geometryGroup.Add(pathGeometry);
                            break;
                        case SKPathVerb.Line:

                            // After Move(0,0), a line from (0,0) to (5,0) matches the current
                            // point, so only (5,0) is appended. A line that starts elsewhere adds
                            // both of its ends through AddPolyLine.
                            if (lastPoint != points[0].AsVector2D())
                            {
                                pathGeometry.AddPolyLine(new Vector2D(points[0].X, points[0].Y), new Vector2D(points[1].X, points[1].Y));
                            }
                            else
                            {
                                pathGeometry.AddLine(new Vector2D(points[1].X, points[1].Y));
                            }

                            lastPoint = points[1].AsVector2D();

                            break;
                        case SKPathVerb.Cubic:

                            pathGeometry.AddCubicBezier(points[1].AsVector2D(), points[2].AsVector2D(), points[3].AsVector2D());

                            lastPoint = points[3].AsVector2D();

                            break;
                        case SKPathVerb.Quad:

                            pathGeometry.AddQuadraticBezier(points[1].AsVector2D(), points[2].AsVector2D());

                            lastPoint = points[2].AsVector2D();

                            break;
                        case SKPathVerb.Conic:

                            // Conics have no counterpart here, so they are split into quadratics.
                            // A power of 2 gives 4 quads in 9 points: the start point followed by
                            // control/end pairs, which is why the loop starts at 1 and steps by 2.
                            SKPoint[] quads = SKPath.ConvertConicToQuads(points[0], points[1], points[2], iterator.ConicWeight(), 2);
                            for (int i = 1; i + 1 < quads.Length; i += 2)
                                pathGeometry.AddQuadraticBezier(quads[i].AsVector2D(), quads[i + 1].AsVector2D());

                            lastPoint = points[2].AsVector2D();

                            break;
                        case SKPathVerb.Close:

                            pathGeometry.IsClosed = true;

                            // After a close, the current point returns to the start of the
                            // subpath.
                            lastPoint = pathGeometry.StartPoint;

                            break;
                        case SKPathVerb.Done:
                            break;
                    }
                }
                while (point != SKPathVerb.Done);

                if (geometryGroup.SubGeometrys.Count > 0)
                {
                    // A single subpath with no segments, such as a lone Move, counts as empty.
                    if (geometryGroup.SubGeometrys.Count > 1 || (geometryGroup.SubGeometrys[0] is DrawingPathGeometry pathgeometry && pathgeometry.Segments.Count > 0))
                    {
                        return geometryGroup;
                    }
                }

                // An empty SKPath or a lone Move produces an empty path geometry instead of a
                // group.
                return new DrawingPathGeometry();
            }
        }

        public static Rectangle2D AsRectangle2D(this SKRect rect)
        {
            return new Rectangle2D(rect.Left, rect.Top, rect.Width, rect.Height);
        }

        public static SKImage AsSKImage(this ImageData image)
        {
            // Returns null when the stream cannot be decoded as an image.
            SKBitmap bitmap = SKBitmap.Decode(image.ImageStream);
            if (bitmap != null)
            {
                return SKImage.FromBitmap(bitmap);
            }

            return null;
        }

        public static SKBitmap AsSKBitmap(this ImageData image)
        {
            SKBitmap bitmap = SKBitmap.Decode(image.ImageStream);
            if (bitmap != null)
            {
                return bitmap;
            }
            else
            {
                return null;
            }
        }

        public static SKPoint AsSKPoint(this Vector2D point)
        {
            return new SKPoint((float)point.X, (float)point.Y);
        }

        public static SKColor AsSKColor(this Color color, double opacity)
        {
            // Alpha is the color's alpha scaled by opacity and truncated. For example, 255 at
            // opacity 0.5 gives 127.
            return new SKColor(color.R, color.G, color.B, (byte)(opacity * color.A));
        }

        public static Color AsColor(this SKColor color)
        {
            return new Color
            {
                R = color.Red,
                G = color.Green,
                B = color.Blue,
                A = color.Alpha
            };
        }

        public static void SetFill(this SKPaint paint, FillPattern fill, Vector2D startPoint, Vector2D endPoint, double opacity)
        {
            FillConverter.SetFill(paint, fill, startPoint, endPoint, opacity);
        }

        static private SKPaint CleanSKPaint()
        {
            return new SKPaint
            {
                IsAntialias = true,
            };
        }

        public static SKPaint AsSKPaint(this FillPattern fill, Vector2D startPoint, Vector2D endPoint, double opacity)
        {
            SKPaint paint = CleanSKPaint();
            FillConverter.SetFill(paint, fill, startPoint, endPoint, opacity);
            // The fill style is set after the fill, so shader or color setup cannot change it.
            paint.Style = SKPaintStyle.Fill;
            return paint;
        }

        static private SKStrokeCap GetStrokeCap(StrokeCap cap)
        {
            switch (cap)
            {
                case StrokeCap.Round:
                    return SKStrokeCap.Round;
                case StrokeCap.Flat:
                    return SKStrokeCap.Butt;
                case StrokeCap.Square:
                    return SKStrokeCap.Square;
            }

            // Any cap value other than the three handled throws.
            throw new NotImplementedException();
        }

        static private SKStrokeJoin GetStrokeJoin(StrokeJoin join)
        {
            switch (join)
            {
                case StrokeJoin.Round:
                    return SKStrokeJoin.Round;
                case StrokeJoin.Bevel:
                    return SKStrokeJoin.Bevel;
                case StrokeJoin.Miter:
                    return SKStrokeJoin.Miter;
            }

            // Any join value other than the three handled throws.
            throw new NotImplementedException();
        }

        public static SKPaint AsSKPaint(this Pen pen, Vector2D start, Vector2D end, double opacity)
        {
            SKPaint paint = CleanSKPaint();

            // Strokes use the same fill conversion as areas, so gradients and patterns also work
            // on pens.
            FillConverter.SetFill(paint, pen.Stroke, start, end, opacity);
            paint.Style = SKPaintStyle.Stroke;
            paint.StrokeCap = GetStrokeCap(pen.StrokeCap);
            paint.StrokeJoin = GetStrokeJoin(pen.StrokeJoin);
            paint.StrokeWidth = (float)pen.StrokeWidth;

            // Dash widths are relative to stroke width: [2,1] at width 3 becomes dashes of 6 and
            // gaps of 3. The pattern offset is passed as the dash phase without scaling.
            if (pen.StrokePattern != null && pen.StrokePattern.DashWidths != null)
            {
                float[] dashes = new float[pen.StrokePattern.DashWidths.Count];

                for (int i = 0; i < dashes.Length; i++)
                {
                    dashes[i] = (float)(pen.StrokePattern.DashWidths[i] * pen.StrokeWidth);
                }

                paint.PathEffect = SKPathEffect.CreateDash(dashes, (float)pen.StrokePatternOffset);
            }

            return paint;
        }

        public static SKPaint AsSKPaint(this Font font)
        {
            SKPaint paint = CleanSKPaint();
            paint.SetFont(font);
            return paint;
        }

        public static SKRectI AsSKRectI(this Rectangle2D rect)
        {
            // Each edge is truncated toward zero instead of rounded.
            return new SKRectI((int)rect.Left, (int)rect.Top, (int)rect.Right, (int)rect.Bottom);
        }

        public static SKMatrix AsSKMatrix(this AffineTransform transform)
        {
            // The six affine terms fill Skia's row-major 3x3 matrix: M02 and M12 become the
            // translation, and the last row is fixed at 0, 0, 1.
            SKMatrix mat = new SKMatrix
            {
                Values = new float[] { (float)transform.M00, (float)transform.M01, (float)transform.M02, (float)transform.M10, (float)transform.M11, (float)transform.M12, 0, 0, 1 }
            };
            return mat;
        }

        public static AffineTransform AsAffineTransform(this SKMatrix matrix)
        {
            float[] values = new float[9];
            matrix.GetValues(values);
            try
            {
                // The perspective row (values 6 to 8) is dropped, and any exception from the
                // constructor falls back to the identity.
                return new AffineTransform(values[0], values[1], values[2], values[3], values[4], values[5]);
            }
            catch
            {
                return AffineTransform.CreateIdentity();
            }
        }

        public static SKRect AsSKRect(this Rectangle2D rect)
        {
            return new SKRect((float)rect.Left, (float)rect.Top, (float)rect.Right, (float)rect.Bottom);
        }


        static private SKTypefaceStyle AsSKTypefaceStyle(this Font font)
        {
            // The two flags map onto the four combined styles.
            if (!font.IsBold && !font.IsItalic)
            {
                return SKTypefaceStyle.Normal;
            }
            else if (!font.IsBold)
            {
                return SKTypefaceStyle.Italic;
            }
            else if (!font.IsItalic)
            {
                return SKTypefaceStyle.Bold;
            }

            return SKTypefaceStyle.BoldItalic;
        }

        public static SKTypeface AsSKTypeface(this Font font)
        {
            // A registered typeface takes precedence over the system font, and the lookup matches
            // the family string exactly.
            if (CustomFonts.Fonts.ContainsKey(font.FontFamily))
            {
                return CustomFonts.Fonts[font.FontFamily];
            }
            else
            {
                return SKTypeface.FromFamilyName(font.FontFamily, font.AsSKTypefaceStyle());
            }
           
        }


        public static void SetFont(this SKPaint paint, Font font)
        {
            paint.Typeface = font.AsSKTypeface();
            paint.TextSize = (float)font.FontSize;
            // Text uses linear metrics, full hinting and LCD rendering without subpixel
            // positioning, and antialiasing is set again here.
            paint.IsLinearText = true;
            paint.IsAntialias = true;
            paint.HintingLevel = SKPaintHinting.Full;
            paint.LcdRenderText = true;
            paint.SubpixelText = false;
        }
    }
}
