/*
 * An image source that renders itself asynchronously into a stream it is given.
 */
using System.IO;
using System.Threading.Tasks;

namespace Belrelio.Drawing;

public interface IClipboardImageSource
{
    Task RenderToStream(Stream stream);
}
