/*
 * Translates Belrelio drawing values into the SharpDX Direct2D, DirectWrite and WIC types used for
 * rendering. Most methods are stateless one-to-one mappings of enums, flags, points, rectangles,
 * colors and matrices. ConvertLinePattern, ConvertTextFormat, ConvertBrush and ConvertGeometry
 * create native objects that the caller must dispose. Brush and geometry conversion hand off to
 * Direct2DFillPatternBuilder and Direct2DGeometryBuilder, which call back into the simpler
 * converters here. Enum mappings either fall back to a default member or throw
 * NotSupportedException for values they do not list.
 */
using Belrelio.Drawing;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using SharpDX.Mathematics.Interop;
using System;
using System.Drawing;
using System.Linq;
using SharpDX.WIC;

namespace Belrelio.Drawing
{
    public class Direct2DConverter
    {
        /// <summary>
        /// EvenOdd maps to Direct2D's alternate fill mode. Nonzero, and any value outside the enum,
        /// falls through the default label to winding.
        /// </summary>
        public static SharpDX.Direct2D1.FillMode ConvertFillRule(DrawingFillRule fillRule)
        {
            switch (fillRule)
            {
                case DrawingFillRule.EvenOdd:
                    return SharpDX.Direct2D1.FillMode.Alternate;
                default:
                case DrawingFillRule.Nonzero:
                    return SharpDX.Direct2D1.FillMode.Winding;
            }
        }

        public static FigureBegin ConvertIsFilled(bool isFilled)
        {
            return (isFilled) ? FigureBegin.Filled : FigureBegin.Hollow;
        }

        public static FigureEnd ConvertIsClosed(bool isClosed)
        {
            return (isClosed) ? FigureEnd.Closed : FigureEnd.Open;
        }

        public static ArcSize ConvertIsLargeArc(bool isLargeArc)
        {
            return (isLargeArc) ? ArcSize.Large : ArcSize.Small;
        }

        /// <summary>
        /// Any value that is not listed, including an out-of-range enum value, is treated as
        /// counterclockwise through the default label.
        /// </summary>
        public static SharpDX.Direct2D1.SweepDirection ConvertSweepDirection(DrawingSweepDirection drawingSweepDirection)
        {
            switch (drawingSweepDirection)
            {
                default:
                case DrawingSweepDirection.CounterClockwise:
                    return SharpDX.Direct2D1.SweepDirection.CounterClockwise;
                case DrawingSweepDirection.Clockwise:
                    return SharpDX.Direct2D1.SweepDirection.Clockwise;
            }
        }

        /// <summary>
        /// Narrows the double coordinates to float, so very large or very precise values lose
        /// precision. ConvertSize does the same for a width/height pair.
        /// </summary>
        public static RawVector2 ConvertPoint(Vector2D vector2D)
        {
            return new RawVector2((float)vector2D.X, (float)vector2D.Y);
        }
       
        public static SharpDX.Size2F ConvertSize(Vector2D vector2D)
        {
            return new SharpDX.Size2F((float)vector2D.X, (float)vector2D.Y);
        }
        /// <summary>
        /// Direct2D rectangles are given by their edges, so the values are passed as left, top,
        /// right, bottom rather than as a location and a size.
        /// </summary>
        public static RawRectangleF ConvertRectangle(Rectangle2D rectangle2D)
        {
            return new RawRectangleF((float)rectangle2D.Left, (float)rectangle2D.Top,
                (float)rectangle2D.Right, (float)rectangle2D.Bottom);
        }
      
        /// <summary>
        /// Builds a stroke style with round caps, dash caps and joins. A null pattern, or a pattern
        /// without dash widths, gives a solid style. Otherwise the widths become a custom dash
        /// array, which Direct2D reads in multiples of the stroke width: widths {2, 1} on a 3-pixel
        /// pen give 6-pixel dashes and 3-pixel gaps.
        /// </summary>
        public static StrokeStyle ConvertLinePattern(RenderTarget renderTarget, LinePattern linePattern)
        {
            SharpDX.Direct2D1.StrokeStyleProperties strokeStyleProperties =
                new SharpDX.Direct2D1.StrokeStyleProperties
                {
                    StartCap = SharpDX.Direct2D1.CapStyle.Round,
                    EndCap = SharpDX.Direct2D1.CapStyle.Round,
                    LineJoin = SharpDX.Direct2D1.LineJoin.Round,
                    DashCap = SharpDX.Direct2D1.CapStyle.Round,
                    DashStyle = SharpDX.Direct2D1.DashStyle.Solid
                };

            if (linePattern?.DashWidths != null)
            {
                float[] dashes = linePattern.DashWidths.Select(d => (float)d).ToArray();

                strokeStyleProperties.DashStyle = SharpDX.Direct2D1.DashStyle.Custom;

                return new SharpDX.Direct2D1.StrokeStyle(renderTarget.Factory, strokeStyleProperties, dashes);
            }

            return new SharpDX.Direct2D1.StrokeStyle(renderTarget.Factory, strokeStyleProperties);
        }

        /// <summary>
        /// Scales each 0–255 channel to Direct2D's 0–1 range. For example, a channel value of 128
        /// becomes about 0.502, and an alpha of 255 becomes fully opaque.
        /// </summary>
        public static RawColor4 ConvertColor(Belrelio.Color color)
        {
            return new RawColor4(color.R / 255.0f, color.G / 255.0f, color.B / 255.0f, color.A / 255.0f);
        }

        /// <summary>
        /// Produces one Direct2D stop per source stop, in the same order, with the offset used as
        /// the gradient position. An empty collection yields an empty array.
        /// </summary>
        public static SharpDX.Direct2D1.GradientStop[] ConvertGradientStops(GradientFillStopCollection stops)
        {
            var result = new SharpDX.Direct2D1.GradientStop[stops.Count];

            for (int i = 0; i < result.Length; i++)
            {
                result[i] = new SharpDX.Direct2D1.GradientStop
                {
                    Color = ConvertColor(stops[i].Color),
                    Position = (float)stops[i].Offset
                };
            }

            return result;
        }

        public static SharpDX.DirectWrite.FontWeight ConvertFontWeight(Font font)
        {
            return font.IsBold ? SharpDX.DirectWrite.FontWeight.Bold : SharpDX.DirectWrite.FontWeight.Normal;
        }
    
        public static SharpDX.DirectWrite.FontStyle ConvertFontStyle(Font font)
        {
            return font.IsItalic ? SharpDX.DirectWrite.FontStyle.Italic : SharpDX.DirectWrite.FontStyle.Normal;
        }
        /// <summary>
        /// Left and Right map to leading and trailing, which equal left and right only for
        /// left-to-right text. Any other value throws NotSupportedException.
        /// </summary>
        public static SharpDX.DirectWrite.TextAlignment ConvertHorizontalAlign(TextAlign align)
        {
            switch (align)
            {
                case TextAlign.Center:
                    return SharpDX.DirectWrite.TextAlignment.Center;
                case TextAlign.Left:
                    return SharpDX.DirectWrite.TextAlignment.Leading;
                case TextAlign.Right:
                    return SharpDX.DirectWrite.TextAlignment.Trailing;
            }
            throw new NotSupportedException();
        }
        /// <summary>
        /// Top, Center and Bottom map to DirectWrite's near, center and far paragraph alignment.
        /// Any other value throws NotSupportedException.
        /// </summary>
        public static SharpDX.DirectWrite.ParagraphAlignment ConvertVerticalAlign(VAlign vAlign)
        {
            switch (vAlign)
            {
                case VAlign.Bottom:
                    return SharpDX.DirectWrite.ParagraphAlignment.Far;
                case VAlign.Center:
                    return SharpDX.DirectWrite.ParagraphAlignment.Center;
                case VAlign.Top:
                    return SharpDX.DirectWrite.ParagraphAlignment.Near;
            }
            throw new NotSupportedException();
        }
        /// <summary>
        /// Creates a new DirectWrite format from the font's family, bold and italic flags and size,
        /// with both alignments set. The caller owns the returned format.
        /// </summary>
        public static SharpDX.DirectWrite.TextFormat ConvertTextFormat(SharpDX.DirectWrite.Factory factory, Font font, TextAlign textAlign, VAlign vAlign)
        {
            return new SharpDX.DirectWrite.TextFormat(factory, font.FontFamily,
                Direct2DConverter.ConvertFontWeight(font),
                Direct2DConverter.ConvertFontStyle(font),
                (float)font.FontSize)
            {
                TextAlignment = Direct2DConverter.ConvertHorizontalAlign(textAlign),
                ParagraphAlignment = Direct2DConverter.ConvertVerticalAlign(vAlign)
            };
        }

        /// <summary>
        /// Both overloads substitute FillPattern.Transparent for a null fill, so a brush is always
        /// returned. This overload turns the System.Drawing rectangle into a location-and-size
        /// Rectangle2D, the area that relative gradient points are mapped into.
        /// </summary>
        public static SharpDX.Direct2D1.Brush ConvertBrush(RenderTarget renderTarget, FillPattern fillPattern, System.Drawing.RectangleF bounds, double opacity)
        {
            return Direct2DFillPatternBuilder.Build(renderTarget, fillPattern ?? FillPattern.Transparent, new Rectangle2D(bounds.Left, bounds.Top, bounds.Width, bounds.Height), opacity);
        }
        public static SharpDX.Direct2D1.Brush ConvertBrush(RenderTarget renderTarget, FillPattern fillPattern, Rectangle2D bounds, double opacity)
        {
            return Direct2DFillPatternBuilder.Build(renderTarget, fillPattern ?? FillPattern.Transparent, bounds, opacity);
        }

        /// <summary>
        /// Transposes the affine matrix into Direct2D's row-vector layout. The linear part M00,
        /// M10, M01, M11 becomes M11, M12, M21, M22, and M02 and M12 land in the translation slots
        /// M31 and M32. A pure translation by (5, 7) therefore gives identity with M31 = 5 and M32
        /// = 7.
        /// </summary>
        public static RawMatrix3x2 ConvertTransform(AffineTransform transform)
        {
            return new RawMatrix3x2
            {
                M11 = (float)transform.M00,
                M12 = (float)transform.M10,
                M21 = (float)transform.M01,
                M22 = (float)transform.M11,
                M31 = (float)transform.M02,
                M32 = (float)transform.M12
            };
        }


        public static SharpDX.Direct2D1.Geometry ConvertGeometry(SharpDX.Direct2D1.RenderTarget deviceContext, DrawingGeometry drawingGeometry)
        {
            return Direct2DGeometryBuilder.Build(deviceContext, drawingGeometry);
        }

        /// <summary>
        /// Returns the WIC container GUID for each listed image format; any other value throws
        /// NotSupportedException.
        /// </summary>
        public static Guid ConvertImageFormat(Direct2DImageFormat format)
        {
            switch (format)
            {
                case Direct2DImageFormat.Bmp:
                    return ContainerFormatGuids.Bmp;
                case Direct2DImageFormat.Ico:
                    return ContainerFormatGuids.Ico;
                case Direct2DImageFormat.Gif:
                    return ContainerFormatGuids.Gif;
                case Direct2DImageFormat.Jpeg:
                    return ContainerFormatGuids.Jpeg;
                case Direct2DImageFormat.Png:
                    return ContainerFormatGuids.Png;
                case Direct2DImageFormat.Tiff:
                    return ContainerFormatGuids.Tiff;
                case Direct2DImageFormat.Wmp:
                    return ContainerFormatGuids.Wmp;
                default:
                    throw new NotSupportedException();
            }    
        }
    }
}
