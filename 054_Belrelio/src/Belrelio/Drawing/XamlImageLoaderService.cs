/*
 * Serves image bytes from embedded assembly resources, turning an image path into a manifest
 * resource name by prefixing the base path and replacing slashes with dots.
 */
using System.Reflection;
using System.Threading.Tasks;


namespace Belrelio.Drawing
{
    public class XamlImageLoaderService :IImageLoaderService
    {
        private string       basePath;

        private Assembly     assembly;

        public XamlImageLoaderService (string basePath,Assembly assembly)
        {
            this.basePath = basePath;
            this.assembly = assembly;
        }

        #region IImageLoaderService Implementation

        public Task<byte[]> LoadImage (string imageName)
        {
            // For example, base path "Assets/" and name "icons/a.png" give the resource name
            // "Assets.icons.a.png".
            using var stream = assembly.GetManifestResourceStream ((basePath + imageName).Replace ('/','.'));
            byte[] data      = new byte[stream.Length];
            
            stream.Read (data,0,(int)stream.Length);
            return Task.FromResult (data);
        }
        #endregion
    }
}
