/*
 * Asynchronously loads the bytes of an image by its name.
 */
using System.Threading.Tasks;

namespace Belrelio.Drawing
{
    public interface IImageLoaderService
    {
        Task<byte[]> LoadImage(string imageName);
    }
}
