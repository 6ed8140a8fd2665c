/*
 * Reports the size of an image from its image data.
 */
namespace Belrelio.Drawing;

public interface IImageAnalyzerProvider
{
    Vector2D GetImageSize(ImageData imageData);
}
