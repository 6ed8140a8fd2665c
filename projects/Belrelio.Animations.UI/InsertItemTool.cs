using Belrelio.Drawing;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// Inserts the document model's InsertItem at the next click, selects it and goes back to the select tool.
    /// </summary>
    public class InsertItemTool : PlacementTool
    {
        private readonly DocumentModel documentModel;

        public InsertItemTool(IContainer container, DocumentModel documentModel) : base(container)
        {
            this.documentModel = documentModel;
        }

        public override void MouseDown(MouseData data)
        {
            if (documentModel.InsertItem == null)
            {
                base.MouseDown(data);
                return;
            }
            documentModel.Insert(documentModel.InsertItem);
            documentModel.InsertItem = null;
            documentModel.InsertTool.IsActive = false;
        }
    }
}
