/*
 * Dropped content that yields its images as byte arrays.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing;

public interface IImageDropObject
{
    IEnumerable<byte[]> GetImages();
}
