/*
 * A gallery item backed by a file, which is identified by its URL.
 */
namespace Belrelio.Drawing.UI
{
    public class FileGalleryItem : GalleryItem
    {
        public string FileUrl { get; set; }
    }
}
