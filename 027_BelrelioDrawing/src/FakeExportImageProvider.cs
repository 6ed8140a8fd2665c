namespace Belrelio.Drawing
{
    using System;

    /// <summary>
    /// Export register for testing directory.
    /// </summary>
    public class FakeExportImageProvider : IExportImageProvider
    {
        /// <summary>
        /// Save image to provider.
        /// </summary>
        /// <param name="image">Image that we save.</param>
        /// <returns>
        /// Path/ID to image that we save.
        /// </returns>
        public string SaveImage(ImageData image)
        {
            // A fresh GUID-based name is returned each time and nothing is written, so tests get
            // unique names without touching disk.
            return Guid.NewGuid().ToString() + ".png";
        }
    }
}
