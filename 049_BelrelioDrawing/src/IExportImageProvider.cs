/*
 * Saves an image; SvgDrawingContext writes the returned string as the image href.
 */
namespace Belrelio.Drawing
{
	public interface IExportImageProvider
	{
		string SaveImage(ImageData image);
	}
}
