/*
 * The base for gallery entries, carrying a title, a preview URL, a row and column count, and a
 * color.
 */
namespace Belrelio.Drawing.UI
{
    public abstract class GalleryItem
    {
        public GalleryItem()
        {
            // Every item starts as "Black" unless the caller sets Color afterwards.
            this.Color = "Black";
        }

        public string Title { get; set; }

        public string PreviewUrl { get; set; }

        public int Rows { get; set; }

        public int Columns { get; set; }

        public string Color { get; set; }

        /// <summary>
        /// Among the classes shown, only TemplateGalleryItem overrides this to return true.
        /// </summary>
        public virtual bool IsUserTemplate
        {
            get { return false; }
        }
    }
}
