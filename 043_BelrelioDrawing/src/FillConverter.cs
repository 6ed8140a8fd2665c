/*
 * Turns a FillPattern into settings on an SKPaint by visiting the pattern, so each Visit overload
 * sets either the paint's shader or its color. The start and end points define the box the fill is
 * mapped into: gradient points are relative values scaled by the box size and offset by its start.
 * The private constructor does all the work, so SetFill is the entry point and the instance is
 * discarded once it returns. When the fill is null, no Visit runs and the paint is left as it was.
 */
using SkiaSharp;

namespace Belrelio.Drawing
{
    public class FillConverter : IFillPatternVisitor
    {
        Vector2D startPoint;
        Vector2D endPoint;
        SKPaint paint;
        double opacity;

        public static void SetFill(SKPaint paint, FillPattern fill, Vector2D startPoint, Vector2D endPoint, double opacity)
        {
            new FillConverter(paint, fill, startPoint, endPoint, opacity);
        }


        private FillConverter(SKPaint paint, FillPattern fill, Vector2D startPoint, Vector2D endPoint, double opacity)
        {
            this.paint = paint;
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            this.opacity = opacity;
            if (fill != null)
                fill.Visit(this);
        }

        public void Visit(LinearFill fill)
        {
            Vector2D start = fill.GetStartGradientPoint();
            Vector2D end = fill.GetEndGradientPoint();
            // Despite its name this is the box size, not a direction. For a box from (10,20) to
            // (110,70) it is (100,50), so a relative gradient point (0.5,1) maps to (60,70).
            Vector2D toStart = endPoint - startPoint;

            Vector2D startPos = start.MultiplyComponents(toStart) + startPoint;
            Vector2D endPos = end.MultiplyComponents(toStart) + startPoint;

            // Two stops at offsets 0 and 1 run from the start color to the end color, and Clamp
            // repeats the end colors beyond the gradient line.
            paint.Shader = SKShader.CreateLinearGradient(
                startPos.AsSKPoint(),
                endPos.AsSKPoint(),
                new SKColor[] { fill.StartColor.AsSKColor(opacity), fill.EndColor.AsSKColor(opacity)},
                new float[] { 0, 1},
                SKShaderTileMode.Clamp);
        }

        public void Visit(MultiStepLinearFill fill)
        {
            Vector2D toStart = endPoint - startPoint;

            Vector2D startPos = fill.StartPoint.MultiplyComponents(toStart) + startPoint;
            Vector2D endPos = fill.EndPoint.MultiplyComponents(toStart) + startPoint;

            // Stop offsets and colors are copied in the fill's order; their order and range are
            // passed to Skia unchanged.
            SKColor[] colors = new SKColor[fill.Stops.Count];
            float[] offsets = new float[fill.Stops.Count];
            for (int i = 0; i < fill.Stops.Count; i++)
            {
                colors[i] = fill.Stops[i].Color.AsSKColor(opacity);
                offsets[i] = (float)fill.Stops[i].Offset;
            }

            paint.Shader = SKShader.CreateLinearGradient(
                startPos.AsSKPoint(),
                endPos.AsSKPoint(),
                colors,
                offsets,
                SKShaderTileMode.Clamp);
        }

        /// <summary>
        /// Chains three transforms: a scale by the reciprocal of imageSize (a 200x100 image scales
        /// by 0.005 and 0.01, bringing pixels into a unit square), the caller's transform, and a
        /// scale to bounds.Size followed by a translation to bounds.Location.
        /// </summary>
        public static AffineTransform ConvertTransformImage(Vector2D imageSize, AffineTransform transform, Rectangle2D bounds)
        {
            AffineTransform bitmapTransform = AffineTransform.CreateScaleTransform(new Vector2D(1, 1).DivideComponents(imageSize));
            AffineTransform boundsTransform = AffineTransform.CreateScaleTransform(bounds.Size) * AffineTransform.CreateTranslateTransform(bounds.Location);
            transform = bitmapTransform * transform * boundsTransform;
            return transform;
        }

        public void Visit(RadialFill fill)
        { 
            SKColor[] colors = new SKColor[fill.Stops.Count];
            float[] offsets = new float[fill.Stops.Count];
            for (int i = 0; i < fill.Stops.Count; i++)
            {
                colors[i] = fill.Stops[i].Color.AsSKColor(opacity);
                offsets[i] = (float)fill.Stops[i].Offset;
            }

            Rectangle2D rect = new Rectangle2D(startPoint, endPoint - startPoint);

            // A unit image size makes the first scale the identity, so the center and radius pass
            // through the fill's transform and are then stretched onto the fill box.
            AffineTransform transform = ConvertTransformImage(new Vector2D(1, 1), fill.Transform, rect);

            paint.Shader = SKShader.CreateRadialGradient(fill.Center.AsSKPoint(), (float)fill.Radius, colors, offsets, SKShaderTileMode.Clamp, transform.AsSKMatrix());

        }

        /// <summary>
        /// A transparent solid fill sets fully transparent black rather than leaving the previous color.
        /// </summary>
        public void Visit(SolidFill fill)
        {
            if (!FillPattern.IsFillTransparent(fill))
            {
                // The alpha written is the color's alpha multiplied by opacity.
                paint.Color = fill.Color.AsSKColor(opacity);
            }
            else
            {
                paint.Color = new SKColor(0, 0, 0, 0);
            }
        }

        public void Visit(HatchFill hatchFill)
        {
            // The pattern is drawn into a bitmap ten times larger than its size, and the shader
            // scales it back by one tenth. A 4x4 pattern therefore becomes a 40x40 bitmap that
            // still tiles every 4 units, with finer pixels.
            const int HATCHFILLBITMAPSCALE = 10;
            _ = endPoint - startPoint;
            Vector2D patternSize = hatchFill.GetPatternSize() * HATCHFILLBITMAPSCALE;
            // The int casts truncate, so a 4.35-unit pattern gives a 43-pixel bitmap.
            SKBitmap bitmap = new SKBitmap((int)patternSize.X, (int)patternSize.Y, false);
            SKCanvas canvas = new SKCanvas(bitmap);

            DrawingContext drawing = new DrawingContext(1);
            drawing.StartDraw(canvas, true);
            drawing.StartTransform(AffineTransform.CreateScaleTransform(new Vector2D(HATCHFILLBITMAPSCALE, HATCHFILLBITMAPSCALE)));
            hatchFill.DrawPattern(drawing, true);
            drawing.EndDraw();

            // The bitmap tiles in both directions across whatever area the paint fills.
            paint.Shader = SKShader.CreateBitmap(bitmap, SKShaderTileMode.Repeat, SKShaderTileMode.Repeat, AffineTransform.CreateScaleTransform(new Vector2D(1.0 / HATCHFILLBITMAPSCALE, 1.0 / HATCHFILLBITMAPSCALE)).AsSKMatrix());
        }

        public void Visit(BitmapFill fill)
        {
            SKBitmap bitmap = fill.ImageData.AsSKBitmap();
            Rectangle2D rect = new Rectangle2D(startPoint, endPoint - startPoint);

            // With an identity fill transform, the reciprocal pixel scale followed by the box
            // scale stretches exactly one copy of the image across the fill box. Repeat then tiles
            // it when the fill transform makes the image smaller than the box.
            AffineTransform transform = ConvertTransformImage(new Vector2D(bitmap.Width, bitmap.Height), fill.Transform, rect);
            paint.Shader = SKShader.CreateBitmap(bitmap, SKShaderTileMode.Repeat, SKShaderTileMode.Repeat, transform.AsSKMatrix());
        }
    }
}
