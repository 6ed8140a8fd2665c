/*
 * Holds the title, file URL and token of one recent file; this class does not derive from
 * GalleryItem.
 */
namespace Belrelio.Drawing.UI
{
    public class RecentGalleryItem
    {
        public string Title { get; set; }

        public string FileUrl { get; set; }

        public string Token { get; set; }
    }
}
