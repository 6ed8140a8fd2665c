/*
 * Contract for a service that saves ImageData and returns a string.
 */
namespace Belrelio.Drawing
{
    public interface IExportImageService
    {
        string SaveImage(ImageData image);
    }
}
