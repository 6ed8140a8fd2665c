/*
 * Binds the generic drawing document tree model to this designer's DesignerModel and DocumentModel
 * types and adds no behaviour of its own.
 */
namespace Belrelio.Diagrams.UI
{
	public class DocumentTreeModel : Drawing.UI.DocumentTreeModel<DesignerModel, DocumentModel>
	{
		public DocumentTreeModel(IContainer container, DesignerModel parent) : base(container, parent)
		{ }
	}
}
