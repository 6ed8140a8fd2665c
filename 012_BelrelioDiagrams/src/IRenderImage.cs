/*
 * Declares the asynchronous hook that draws a drawing element into a stream using a given format,
 * dpi, scale, pixel size and background transparency.
 */
using System.IO;
using System.Threading.Tasks;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public interface IRenderImage
	{
        Task RenderImage(IDrawingElement element, Stream stream,
			Diagrams.UI.DrawingExportFormat format, double dpi, double scale, int width, int height, bool isTransparentBackground);
	}
}
