/*
 * Renders a draw callback into a stream as a bitmap with a given format, dpi, width, height and
 * transparency, either asynchronously or synchronously.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Belrelio.Drawing;

public interface IImageRenderer
{
    Task RenderImage(Action<IDrawingContext> draw, Stream stream, BitmapFormat format
        , double dpi, int width, int height, bool isTransparent);
    void RenderImageSync(Action<IDrawingContext> draw, Stream stream, BitmapFormat format
        , double dpi, int width, int height, bool isTransparent);
}
