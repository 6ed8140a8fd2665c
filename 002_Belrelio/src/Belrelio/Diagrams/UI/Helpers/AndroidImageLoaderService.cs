/*
 * Reads an image's bytes from a resource embedded in the assembly that holds
 * IconsToolboxBuilderBase. The resource name is the ImagePath prefix, a dot, then the image name
 * with slashes turned into dots.
 */
using Belrelio.Diagrams.Icons;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Belrelio.Diagrams.UI.Helpers
{
    public class AndroidImageLoaderService : Drawing.IImageLoaderService
    {
        public AndroidImageLoaderService(string imagePath)
        {
            ImagePath = imagePath;
        }
        public string ImagePath { get; private set; }
        public async Task<byte[]> LoadImage(string imageName)
        {
            // For example, ImagePath "Img" and image name "a/b.png" give the resource name
            // "Img.a.b.png".
            var stream = typeof(IconsToolboxBuilderBase).Assembly.GetManifestResourceStream(ImagePath + "." + imageName.Replace("/", "."));
            using (BinaryReader reader = new BinaryReader(stream))
            {
                return reader.ReadBytes((int)stream.Length);
            }
        }
    }
}
