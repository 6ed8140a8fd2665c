using Belrelio;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// The export dialog's model: the current animation of the designer, shown by the export view.
    /// </summary>
    public class ExportModel : ChildViewModel<DesignerModel>
    {
        public ExportModel(IContainer container, DesignerModel parent)
            : base(container, parent)
        {
        }

        public DocumentModel DocumentModel => ParentModel.DocumentModel;
    }
}
