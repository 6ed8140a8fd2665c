using System.IO;
using Avalonia.Media.Imaging;

namespace Belrelio.Drawing;

/// <summary>
/// An image from its encoded bytes (PNG, JPEG...); null or invalid bytes make the base return an
/// error to the binding.
/// </summary>
public class ArrayToImageConverter : ValueConverter<Bitmap, byte[]>
{
    public override Bitmap Convert(byte[] value)
    {
        return new Bitmap(new MemoryStream(value));
    }
}
