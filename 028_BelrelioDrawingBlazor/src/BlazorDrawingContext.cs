/*
 * Turns drawing calls into SVG elements, written straight into a Blazor render tree. Each shape
 * call opens an element, adds geometry attributes and then fill and stroke attributes through
 * shared helpers, and closes it. One private counter numbers every builder call in the order the
 * calls happen. Geometry path strings are cached per context. Text goes into an HTML flex box
 * inside a foreignObject. StartTransform and EndTransform must be called in matching pairs,
 * because they open and close a group element around everything drawn between them.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Skia;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Belrelio.Drawing.Blazor
{
    public class BlazorDrawingContext : IDrawingContext, ITextMeasure
    {
        public BlazorDrawingContext(RenderTreeBuilder builder)
        {
            this.builder = builder;
        }

        private readonly RenderTreeBuilder builder;
        /// <summary>
        /// Counter behind Seq, which hands out 10, 11, 12 and so on, one per builder call. The
        /// numbers therefore follow the order of drawing calls in one render rather than fixed
        /// places in source.
        /// </summary>
        int sequence = 10;

        /// <summary>
        /// Gives at most four decimals with trailing zeros dropped, and uses invariant culture so
        /// the separator is always "." whatever the server locale. For example, 1.23456 gives
        /// "1.2346" and 2.0 gives "2".
        /// </summary>
        public static string F(double number)
        {
            return number.ToString("0.####", CultureInfo.InvariantCulture);
        }

        private int Seq => sequence++;

        /// <summary>
        /// Caches path data per geometry for the lifetime of this context only; ElementPresenter
        /// creates a new context on every render.
        /// </summary>
        Dictionary<DrawingGeometry, string> paths = new Dictionary<DrawingGeometry, string>();

        /// <summary>
        /// Maps the transform to the SVG matrix(a b c d e f) order: a=M00, b=M10, c=M01, d=M11,
        /// e=M02, f=M12. SVG treats e and f as the x and y translation, so an identity transform
        /// shifted by (5,7) gives "matrix(1 0 0 1 5 7)".
        /// </summary>
        private string GetTransform(AffineTransform m)
        {
            return $"matrix({F(m.M00)} {F(m.M10)} {F(m.M01)} {F(m.M11)} {F(m.M02)} {F(m.M12)})";
        }

        /// <summary>
        /// "none" turns SVG painting off for a transparent fill. Any other fill is reduced to its
        /// single replacement colour.
        /// </summary>
        private string GetFill(FillPattern fill)
        {
            if (FillPattern.IsFillTransparent(fill))
                return "none";
            else
                return fill.GetReplaceColor().ToHexColor();
        }

        /// <summary>
        /// Used for CSS text colour, where a transparent fill falls back to white instead of
        /// "none".
        /// </summary>
        private string GetFillHtml(FillPattern fill)
        {
            if (FillPattern.IsFillTransparent(fill))
                return "white";
            else
                return fill.GetReplaceColor().ToHexColor();
        }

        /// <summary>
        /// Opaque or transparent fills give "1", since a transparent fill already paints nothing.
        /// Any other alpha is scaled to 0..1, so A=128 gives 128/255 ≈ "0.502".
        /// </summary>
        private string GetFillOpacity(FillPattern fill)
        {
            if (FillPattern.IsFillTransparent(fill) || fill.GetReplaceColor().A == 255)
                return "1";
            else
                return F(fill.GetReplaceColor().A / 255.0);
        }

        /// <summary>
        /// A null pen adds no stroke attributes at all. Cap and join enum names are lowercased for
        /// SVG, so Round gives "round". Dash widths are relative to stroke width, so DashWidths {3,
        /// 1} with width 2 gives "6 2".
        /// </summary>
        private void RenderStroke(Pen pen)
        {
            if (pen != null)
            {
                builder.AddAttribute(Seq, "stroke", GetFill(pen.Stroke));
                builder.AddAttribute(Seq, "stroke-opacity", GetFillOpacity(pen.Stroke));
                builder.AddAttribute(Seq, "stroke-linecap", pen.StrokeCap.ToString().ToLower());
                builder.AddAttribute(Seq, "stroke-linejoin", pen.StrokeJoin.ToString().ToLower());
                builder.AddAttribute(Seq, "stroke-width", F(pen.StrokeWidth));
                if (pen.StrokePattern != null && !pen.StrokePattern.IsSolid)
                    builder.AddAttribute(Seq, "stroke-dasharray", string.Join(" ", pen.StrokePattern.DashWidths.Select(d => F(d * pen.StrokeWidth))));
                else
                    builder.AddAttribute(Seq, "stroke-dasharray", "none");
            }
        }

        private void RenderFill(FillPattern fill)
        {
            builder.AddAttribute(Seq, "fill", GetFill(fill));
            builder.AddAttribute(Seq, "fill-opacity", GetFillOpacity(fill));
        }

        /// <summary>
        /// SVG ellipses are centre-based, so the bounding box is converted. Location (10,20) with
        /// size (40,30) gives cx=30, cy=35, rx=20 and ry=15.
        /// </summary>
        public void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            builder.OpenElement(Seq, "ellipse");
            builder.AddAttribute(Seq, "cx", F(location.X + size.X / 2));
            builder.AddAttribute(Seq, "cy", F(location.Y + size.Y / 2));
            builder.AddAttribute(Seq, "rx", F(size.X / 2));
            builder.AddAttribute(Seq, "ry", F(size.Y / 2));
            RenderFill(fill);
            RenderStroke(pen);
            builder.CloseElement();
        }

        /// <summary>
        /// The first request for a geometry builds and stores its path string; later draws of the
        /// same geometry in this context reuse it.
        /// </summary>
        private string GetPathString(DrawingGeometry geometry)
        {
            if (paths.TryGetValue(geometry, out var value))
                return value;
            var ret = SvgRenderGeometryBuilder.BuildPathString(geometry);
            paths.Add(geometry, ret);
            return ret;
        }

        public void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            builder.OpenElement(Seq, "path");
            builder.AddAttribute(Seq, "d", GetPathString(geometry));
            RenderFill(fill);
            RenderStroke(pen);
            builder.CloseElement();
        }

        public void DrawImage(ImageData image, Vector2D location, Vector2D size)
        {
        }

        /// <summary>
        /// A line gets stroke attributes only, because it has no interior to fill.
        /// </summary>
        public void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            builder.OpenElement(Seq, "line");
            builder.AddAttribute(Seq, "x1", F(startPoint.X));
            builder.AddAttribute(Seq, "y1", F(startPoint.Y));
            builder.AddAttribute(Seq, "x2", F(endPoint.X));
            builder.AddAttribute(Seq, "y2", F(endPoint.Y));
            RenderStroke(pen);
            builder.CloseElement();

        }

        /// <summary>
        /// The same radius is used for both corner axes, so corners are always circular.
        /// </summary>
        public void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
        {
            builder.OpenElement(Seq, "rect");
            builder.AddAttribute(Seq, "x", F(location.X));
            builder.AddAttribute(Seq, "y", F(location.Y));
            builder.AddAttribute(Seq, "width", F(size.X));
            builder.AddAttribute(Seq, "height", F(size.Y));
            builder.AddAttribute(Seq, "rx", F(cornerRadius));
            builder.AddAttribute(Seq, "ry", F(cornerRadius));
            RenderFill(fill);
            RenderStroke(pen);
            builder.CloseElement();
        }

        private string FontWeight(Font font)
        {
            if (!font.IsBold)
                return "normal";
            return "bold";
        }

        private string FontStyle(Font font)
        {
            if (!font.IsItalic)
                return "normal";
            return "italic";
        }

        /// <summary>
        /// The foreignObject takes the text bounds, and a full-size flex div inside it places a
        /// span holding the text. The three closing calls at the end close the span, the div and
        /// the foreignObject, in that order.
        /// </summary>
        public void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, TextFormat format = null)
        {
            builder.OpenElement(Seq, "foreignObject");
            builder.AddAttribute(Seq, "x", F(bounds.X));
            builder.AddAttribute(Seq, "y", F(bounds.Y));
            builder.AddAttribute(Seq, "width", F(bounds.Width));
            builder.AddAttribute(Seq, "height", F(bounds.Height));
            builder.OpenElement(Seq, "div");
            builder.AddAttribute(Seq, "style", "");

            // justify-content positions text horizontally from textAlign, and align-items
            // positions it vertically from vAlign. Right with Bottom, for example, puts the span
            // in the bottom-right corner through flex-end and flex-end.
            string style = $"display: flex; justify-content: {JustifyCss(textAlign)}; align-content: center; align-items: {AlignItemsCss(vAlign)}; " +
                $"width : {F(bounds.Width)}px; height: {F(bounds.Height)}px; " + 
                $"color:{GetFillHtml(textFill)}; font-family : '{font.FontFamily}'; font-size: {F(font.FontSize)}px; font-weight: {FontWeight(font)}; font-style: {FontStyle(font)}; text-align: {TextAlignCss(textAlign)}; vertical-align: {VAlignCss(vAlign)}; ";


            builder.AddAttribute(Seq, "style", style);
            builder.OpenElement(Seq, "span");
            builder.AddContent(Seq, text);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Left and Right map to the flex edges; every other value centres the text.
        /// </summary>
        private static string JustifyCss(TextAlign textAlign)
        {
            return textAlign switch
            {
                TextAlign.Left => "flex-start",
                TextAlign.Right => "flex-end",
                _ => "center",
            };
        }

        private static string AlignItemsCss(VAlign vAlign)
        {
            return vAlign switch
            {
                VAlign.Top => "flex-start",
                VAlign.Bottom => "flex-end",
                _ => "center",
            };
        }

        /// <summary>
        /// Values other than the three listed give an empty string, which leaves "vertical-align:
        /// ;" in the style.
        /// </summary>
        private static string VAlignCss(VAlign vAlign)
        {
            return vAlign switch
            {
                VAlign.Bottom => "bottom",
                VAlign.Middle => "middle",
                VAlign.Top => "top",
                _ => "",
            };
        }

        private static string TextAlignCss(TextAlign textAlign)
        {
            return textAlign switch
            {
                TextAlign.Center => "center",
                TextAlign.Left => "left",
                TextAlign.Right => "right",
                _ => "",
            };
        }

        /// <summary>
        /// The point overload anchors a fixed 200x40 box at the position and aligns the text to its
        /// top.
        /// </summary>
        public void DrawText(string text, Vector2D position, TextAlign align, Font font, FillPattern textFill, TextFormat format = null)
        {
            DrawText(text, new Rectangle2D(position, new Vector2D(200, 40)), VAlign.Top, align, font, textFill, format);    
        }

        public ImageSize MeasureImage(ImageData image)
        {
            return new ImageSize(new Vector2D(100, 100), 100, 100, 96);
        }

        public Vector2D MeasureText(string text, Font font, TextFormat textFormat = null)
        {
            return new Vector2D(40, 15);
        }

        public Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat textFormat = null)
        {
            return new Vector2D(40, 15);
        }

        public Vector2D MeasureTextLine(string text, Font font, TextFormat textFormat = null)
        {
            return new Vector2D(200, 25);
        }

        public void StartElement(object element)
        {
           
        }

        public void EndElement(object element)
        {
           
        }

        public void StartOpacityLayer(double opacity, Shadow shadow)
        {
        }

        public void EndOpacityLayer()
        {
        }

        /// <summary>
        /// The group stays open, so everything drawn until the matching EndTransform is nested
        /// inside it and inherits its transform.
        /// </summary>
        public void StartTransform(AffineTransform transform)
        {
            builder.OpenElement(Seq, "g");
            builder.AddAttribute(Seq, "transform", GetTransform( transform));
        }

        public void EndTransform()
        {
            builder.CloseElement();
        }

    }
}
