/*
 * Turns a fill pattern into a color or shader on a SkiaSharp paint through the visitor interface.
 * SetFill builds a short-lived converter whose constructor stores the paint, the target box
 * corners and the opacity, then dispatches to the Visit overload for the pattern's type. Each
 * overload writes its result straight into the shared paint, so the instance is discarded.
 * Gradient and image fills are placed in the box spanned by startPoint and endPoint, and every
 * color's alpha is scaled by the opacity.
 */
using SkiaSharp;
using Belrelio;

namespace Belrelio.Drawing.Skia
{
    public class FillConverter : IFillPatternVisitor
    {
        private Vector2D startPoint;
        private Vector2D endPoint;
        private SKPaint paint;
        private double opacity;

        public static void SetFill(SKPaint paint, SkiaFill fill)
        {
            // The new instance is not kept; constructing it performs the conversion.
            new FillConverter(paint, fill.Fill, fill.StartPoint, fill.EndPoint, fill.Opacity);
        }

        private FillConverter(SKPaint paint, FillPattern fill, Vector2D startPoint, Vector2D endPoint, double opacity)
        {
            this.paint = paint;
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            this.opacity = opacity;
            // A null pattern leaves the paint unchanged.
            if (fill != null)
                fill.Visit(this);
        }

        public void Visit(LinearFill fill)
        {
            var gradStart = fill.GetStartGradientPoint();
            var gradEnd = fill.GetEndGradientPoint();

            // Gradient points are relative to the box: with startPoint (10,20) and endPoint
            // (110,70) the size is (100,50), so a relative point (0.5,1) lands at (60,70).
            var size = endPoint - startPoint;
            var startPt = gradStart.MultiplyComponents(size) + startPoint;
            var endPt = gradEnd.MultiplyComponents(size) + startPoint;

            paint.Shader = SKShader.CreateLinearGradient(startPt.AsSKPoint(), endPt.AsSKPoint(),
                new SKColor[2] { fill.StartColor.AsSKColor(opacity), fill.EndColor.AsSKColor(opacity) }, new float[2] { 0, 1 }, SKShaderTileMode.Clamp);
        }

        public void Visit(MultiStepLinearFill fill)
        {
            var size = endPoint - startPoint;

            var startPt = fill.StartPoint.MultiplyComponents(size) + startPoint;
            var endPt = fill.EndPoint.MultiplyComponents(size) + startPoint;

            // Stop colors and offsets go into parallel arrays of equal length, and Clamp extends
            // the end colors beyond the gradient line.
            SKColor[] colors = new SKColor[fill.Stops.Count];
            float[] pos = new float[fill.Stops.Count];
            for (int i = 0; i < fill.Stops.Count; i++)
            {
                colors[i] = fill.Stops[i].Color.AsSKColor(opacity);
                pos[i] = (float)fill.Stops[i].Offset;
            }

            paint.Shader = SKShader.CreateLinearGradient(startPt.AsSKPoint(), endPt.AsSKPoint(), colors, pos, SKShaderTileMode.Clamp);
        }

        public static AffineTransform ConvertTransformImage(Vector2D imageSize, AffineTransform transform, Rectangle2D bounds)
        {
            // Scales pixel units by the reciprocal of imageSize, so an image of 200 by 100 gets
            // factors (0.005, 0.01) and its far corner becomes (1,1); te holds the scale to the
            // bounds size and the shift to the bounds location.
            var tn = AffineTransform.CreateScaleTransform(new Vector2D(1, 1).DivideComponents(imageSize));
            var te = AffineTransform.CreateScaleTransform(bounds.Size) * AffineTransform.CreateTranslateTransform(bounds.Location);
            return tn * transform * te;
        }

        public void Visit(RadialFill fill)
        {
            SKColor[] colors = new SKColor[fill.Stops.Count];
            float[] pos = new float[fill.Stops.Count];
            for (int i = 0; i < fill.Stops.Count; i++)
            {
                colors[i] = fill.Stops[i].Color.AsSKColor(opacity);
                pos[i] = (float)fill.Stops[i].Offset;
            }
            var rect = new Rectangle2D(startPoint, endPoint - startPoint);
            // An imageSize of (1,1) makes the first factor identity, so only the fill's own
            // transform and the box mapping reach the shader matrix.
            var transform = ConvertTransformImage(new Vector2D(1, 1), fill.Transform, rect);
            paint.Shader = SKShader.CreateRadialGradient(fill.Center.AsSKPoint(), (float)fill.Radius, colors, pos, SKShaderTileMode.Clamp,
                transform.AsSKMatrix());

        }

        public void Visit(SolidFill fill)
        {
            // Transparent solid fills get a color with zero alpha instead of the fill's own color.
            if (!FillPattern.IsFillTransparent(fill))
                paint.Color = fill.Color.AsSKColor(opacity);
            else paint.Color = new SKColor(0, 0, 0, 0);
        }

        public void Visit(HatchFill hatchFill)
        {
            //Конечный размер штриховки
            var k = 10;

            // With k = 10 a pattern of 8 by 8 is drawn into an 80 by 80 bitmap, and the shader's
            // 1/10 scale shows it back at 8 by 8 with ten times the pixel detail; sizes are
            // truncated to whole pixels.
            var scaledSize = hatchFill.GetPatternSize() * k;
            var bitmap = new SKBitmap((int)scaledSize.X, (int)scaledSize.Y);
            var canvas = new SKCanvas(bitmap);
            var context = new SkiaDrawingContext(1);
            // The context is started on the canvas before the scale and the drawing, and ended
            // before the bitmap becomes a shader.
            context.StartDraw(canvas);
            context.StartTransform(AffineTransform.CreateScaleTransform(new Vector2D(k, k)));
            hatchFill.DrawPattern(context, true);
            context.EndDraw();
            paint.Shader = SKShader.CreateBitmap(bitmap, SKShaderTileMode.Repeat, SKShaderTileMode.Repeat, AffineTransform.CreateScaleTransform(new Vector2D(1.0 / k, 1.0 / k)).AsSKMatrix());

        }

        public void Visit(BitmapFill fill)
        {
            // The image data is decoded on each visit; its pixel size feeds the transform so the
            // pixel grid maps onto the box, and Repeat tiles it beyond.
            var bitmap = fill.ImageData.AsSKBitmap();
            var rect = new Rectangle2D(startPoint, endPoint - startPoint);
            var transform = ConvertTransformImage(new Vector2D(bitmap.Width, bitmap.Height), fill.Transform, rect);
            paint.Shader = SKShader.CreateBitmap(bitmap, SKShaderTileMode.Repeat, SKShaderTileMode.Repeat,
                transform.AsSKMatrix());
        }
    }
}
