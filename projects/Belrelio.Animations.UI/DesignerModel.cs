using Belrelio.Drawing.UI;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// The Animator's application model: the open animations, the current one and the file commands.
    /// </summary>
    public class DesignerModel : DesignerModelBase<DocumentModel>
    {
        public DesignerModel(IContainer container) : base(container)
        {
            FileModel = new DesignerFileModel(container, this);
            GalleryModel = new GalleryModel(container, this);
        }

        /// <summary>
        /// The file commands (New, Open, Save) and the saved application state.
        /// </summary>
        public DesignerFileModel FileModel { get; private set; }

        /// <summary>
        /// The new-document gallery.
        /// </summary>
        public GalleryModel GalleryModel { get; private set; }
    }
}
