/*
 * Measures image data and returns its size as a Vector2D.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public interface IImageAnalyzerProvider
    {
        Vector2D GetImageSize(ImageData imageData);
    }
}
