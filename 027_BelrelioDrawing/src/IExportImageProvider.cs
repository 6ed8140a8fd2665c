/*
 * Saves image data and returns a string for the saved image.
 */
namespace Belrelio.Drawing
{
    public interface IExportImageProvider
    {
        string SaveImage(ImageData image);
    }
}
