/*
 * A gallery item for a template file named by FileName, which always reports itself as a user
 * template.
 */
namespace Belrelio.Drawing.UI
{
    public class TemplateGalleryItem : GalleryItem
    {
        public string FileName { get; set; }

        public override bool IsUserTemplate
        {
            get
            {
                return true;
            }
        }
    }
}
