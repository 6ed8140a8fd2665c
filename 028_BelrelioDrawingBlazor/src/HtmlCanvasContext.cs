/*
 * Implements a drawing context that turns shapes, paths, text and transforms into calls on an HTML
 * canvas wrapper. It caches the last fill, pen and font so that repeated styles are not sent
 * again. Fills and pens both write one shared color alpha, which is multiplied by a global alpha
 * before it goes to the canvas. Shapes and paths begin a path, add their outline (paths through
 * HtmlCanvasGeometryBuilder), then fill and/or stroke it. StartTransform and EndTransform keep a
 * stack of accumulated transforms, so they must be called in nested pairs.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio;
using Belrelio.Drawing.UI;
using Microsoft.JSInterop;

namespace Belrelio.Drawing.Blazor
{
    public class HtmlCanvasContext : IDrawingContext, ITextMeasure
    {
        public HtmlCanvasContext(HtmlCanvas canvas)
        {
            Canvas = canvas;
        }



        public HtmlCanvas Canvas { get; }

        /// <summary>
        /// Last styles sent to the canvas; the setters compare against these with Object.Equals and
        /// skip the canvas call when nothing changed. _currentFont starts null, so the first
        /// SetFont always sends a font.
        /// </summary>
        Font _currentFont;
        FillPattern _currentFill = FillPattern.Transparent;
        Pen _currentPen = Pen.Transparent;

        private void SetFill(FillPattern fill )
        {
            // A null fill is treated as transparent so the comparison and GetFillHex never see
            // null.
            if (fill == null)
                fill = FillPattern.Transparent;
            if (!Object.Equals(fill, _currentFill))
            {
                Canvas.FillStyle(GetFillHex( fill) );
                _currentFill = fill;
            }
            // Color alpha comes from the A channel of the replace color, e.g. A = 128 gives 128 /
            // 255 ≈ 0.502; a transparent fill keeps alpha 1.
            double alpha = 1;
            if(!FillPattern.IsFillTransparent(fill))
            {
                var color = fill.GetReplaceColor();
                if(color.A!=255)
                    alpha = color.A / 255.0;
            }
            // The canvas alpha is only updated when the value changes, because pens write the same
            // _colorAlpha field.
            if (alpha != _colorAlpha)
            {
                _colorAlpha = alpha;
                UpdateAlpha();
            }
        }
        /// <summary>
        /// Returns the canvas keyword "transparent" for a transparent pattern, otherwise the hex
        /// string of the pattern's replace color.
        /// </summary>
        string GetFillHex(FillPattern fill)
        {
            if (FillPattern.IsFillTransparent(fill))
                return "transparent";
            return fill.GetReplaceColor().ToHexColor();
        }
        /// <summary>
        /// The stroke style is only set again when the pen differs from the cached one; the pen
        /// alpha is recomputed every call because a fill may have changed the shared alpha since.
        /// </summary>
        private void SetPen(Pen pen)
        {


            var strokeColor = pen?.Stroke ?? FillPattern.Transparent;
            if (!Object.Equals(pen, _currentPen))
            {

                Canvas.StrokeStyle(GetFillHex(pen.Stroke));
                _currentPen = pen;
            }
            double alpha = 1;
            if (!FillPattern.IsFillTransparent( strokeColor))
            {
                var color = strokeColor.GetReplaceColor();
                if (color.A != 255)
                    alpha = color.A / 255.0;
            }
            if (alpha != _colorAlpha)
            {
                _colorAlpha = alpha;
                UpdateAlpha();
            }
        }
        private void SetFont(Font font)
        {
            if (!Object.Equals(font, _currentFont))
            {
                // FontSize is cast to int, so a size of 12.7 with family Arial becomes "12px
                // Arial".
                var fontSpec = $"{(int)font.FontSize}px {font.FontFamily}";
                Canvas.Font(fontSpec);
                _currentFont = font;

            }
        }
        void UpdateAlpha()
        {
            // The effective alpha is color alpha times global alpha, e.g. 0.5 × 1 = 0.5.
            Canvas.SetAlpha((float)(_colorAlpha * _globalAlpha));
        }
        public void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {

            

            Canvas.BeginPath();
            var bounds = new Rectangle2D(location, size);
            // Radii are half the size, so size (40, 30) gives radii 20 and 15. The arc runs from 0
            // to 2π, so a full ellipse is drawn whatever the rotation.
            Canvas.Ellipse((float)bounds.CenterX, (float)bounds.CenterY, (float)size.X / 2, (float)size.Y / 2, (float)Math.PI, 0, (float)Math.PI * 2);

            // Fill comes before stroke, so the outline is painted over the edge of the fill.
            if (!FillPattern.IsFillTransparent(fill))
            {
                SetFill(fill);
                Canvas.Fill();
            }
            if (!Pen.IsPenTransparent(pen))
            {
                SetPen(pen);
                Canvas.Stroke();
            }
        }
        public void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            // BeginPath drops any earlier path; without it the previous shapes would be filled and
            // stroked again with this one.
            Canvas.BeginPath();
            HtmlCanvasGeometryBuilder.Build(geometry, this.Canvas);

            if (!FillPattern.IsFillTransparent(fill))
            {
                SetFill(fill);
                Canvas.Fill();
            }
            if (!Pen.IsPenTransparent(pen))
            {
                SetPen(pen);
                Canvas.Stroke();
            }
        }

        public void DrawImage(ImageData image, Vector2D location, Vector2D size)
        {

           
        }

        public void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            // The path is only built when a visible stroke will use it.
            if (!Pen.IsPenTransparent(pen))
            {
                Canvas.BeginPath();
                Canvas.MoveTo((float)startPoint.X, (float)startPoint.Y);
                Canvas.LineTo((float)endPoint.X, (float)endPoint.Y);

                SetPen(pen);
                Canvas.Stroke();
            }
        }

        public void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
        {
                // FillRect and StrokeRect draw directly and leave the current path untouched, so
                // no BeginPath is needed here.
                if (!FillPattern.IsFillTransparent(fill))
                {
                    SetFill(fill);
                    Canvas.FillRect((float)location.X, (float)location.Y, (float)size.X, (float)size.Y);

                }
                if (!Pen.IsPenTransparent(pen))
                {
                    SetPen(pen);

                    Canvas.StrokeRect((float)location.X, (float)location.Y, (float)size.X, (float)size.Y);
                }
        }

        public void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, TextFormat? format = null)
        {
            if (!FillPattern.IsFillTransparent(textFill))
            {
                SetFill(textFill);
                // Fill and font are both cached, so repeated text with the same style sends
                // neither again.
                SetFont(font);
                Canvas.FillText(text, (float)bounds.Location.X, (float)bounds.Location.Y);
            }




        }

        public void DrawText(string text, Vector2D position, TextAlign textAlign, Font font, FillPattern textFill, TextFormat? format = null)
        {
            if (!FillPattern.IsFillTransparent(textFill))
            {
                SetFill(textFill);
                SetFont(font);
                Canvas.FillText(text, (float)position.X, (float)position.Y);
            }
           
        }

        public void EndElement(object element)
        {
           
        }

        public void EndOpacityLayer()
        {
          
        }
        /// <summary>
        /// Each entry is the accumulated transform that was active before the matching
        /// StartTransform.
        /// </summary>
        Stack<AffineTransform> transformStack = new Stack<AffineTransform>();
        public void EndTransform()
        {
            // Stack.Pop throws InvalidOperationException when EndTransform has no matching
            // StartTransform.
            var transform = transformStack.Pop();

            // Arguments follow the canvas setTransform(a, b, c, d, e, f) order, where a = M00, b =
            // M10, c = M01, d = M11, e = M02, f = M12; the last two are the translation.
            Canvas.SetTransform((float)transform.M00, (float)transform.M10, (float)transform.M01, (float)transform.M11, (float)transform.M02, (float)transform.M12);
            _currentTransform = transform;
        }

        public ImageSize MeasureImage(ImageData image)
        {
            return new ImageSize(new Vector2D(100, 100), 100, 100, 96.0);
        }

        public Vector2D MeasureText(string text, Font font, TextFormat? textFormat = null)
        {
            return new Vector2D(100, 100);
        }
        public Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat? textFormat = null)
        {
            return MeasureText(text, font, textFormat);
        }

        public Vector2D MeasureTextLine(string text, Font font, TextFormat? textFormat = null)
        {
            return MeasureText(text, font, textFormat);
        }

        public void StartElement(object element)
        {
        }
         /// <summary>
         /// _colorAlpha is the alpha of the current fill or stroke color and _globalAlpha the layer
         /// factor; UpdateAlpha sends their product.
         /// </summary>
         Stack<double> globalAlphaStack = new Stack<double>();
        double _globalAlpha = 1;
        double _colorAlpha = 1;
        public void StartOpacityLayer(double opacity, Shadow shadow)
        {
        }
        /// <summary>
        /// Starts as identity, so the first StartTransform sends its own transform unchanged.
        /// </summary>
        AffineTransform _currentTransform = AffineTransform.CreateIdentity();
        public void StartTransform(AffineTransform transform)
        {

            transformStack.Push(_currentTransform);
            // The product replaces the accumulated transform, so the canvas always gets an
            // absolute matrix rather than a relative one.
            transform = transform * _currentTransform;
            Canvas.SetTransform((float)transform.M00, (float)transform.M10, (float)transform.M01, (float)transform.M11, (float)transform.M02, (float)transform.M12);
            _currentTransform=transform;
        }
    }

}
