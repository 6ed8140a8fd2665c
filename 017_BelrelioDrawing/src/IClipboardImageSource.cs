/*
 * Writes a clipboard image asynchronously into a stream that the caller supplies.
 */
using System.IO;
using System.Threading.Tasks;

namespace Belrelio.Drawing
{
	public interface IClipboardImageSource
    {
		Task RenderToStream(Stream stream);
    }
}
