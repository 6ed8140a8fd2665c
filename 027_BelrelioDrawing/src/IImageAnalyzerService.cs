/*
 * Contract for reading the size of an image from its ImageData.
 */
using Belrelio.Math;

namespace Belrelio.Drawing
{
    public interface IImageAnalyzerService
    {
        Vector2D GetImageSize(ImageData imageData);
    }
}
