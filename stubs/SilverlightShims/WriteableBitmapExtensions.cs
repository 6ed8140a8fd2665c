// Stand-in for Silverlight-only members of System.Windows.Media.Imaging.WriteableBitmap: Render(element,
// transform), which draws an element into the bitmap, and Invalidate(), which WPF does not need (the pixels
// are written at once).
using System.Windows.Media;

namespace System.Windows.Media.Imaging
{
    public static class WriteableBitmapExtensions
    {
        public static void Render(this WriteableBitmap bitmap, UIElement element, Transform transform)
        {
            var visual = new DrawingVisual();
            using (var context = visual.RenderOpen())
            {
                if (transform != null)
                    context.PushTransform(transform);
                context.DrawRectangle(new VisualBrush(element), null, new Rect(element.RenderSize));
            }

            var target = new RenderTargetBitmap(bitmap.PixelWidth, bitmap.PixelHeight, bitmap.DpiX, bitmap.DpiY, PixelFormats.Pbgra32);
            target.Render(visual);

            var stride = bitmap.PixelWidth * 4;
            var pixels = new byte[stride * bitmap.PixelHeight];
            target.CopyPixels(pixels, stride, 0);
            bitmap.WritePixels(new Int32Rect(0, 0, bitmap.PixelWidth, bitmap.PixelHeight), pixels, stride, 0);
        }

        public static void Invalidate(this WriteableBitmap bitmap)
        {
        }
    }
}
