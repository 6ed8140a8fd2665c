namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// The designer tool bar's tool commands, each on the document that the button passes.
    /// </summary>
    public class ToolModel : ChildViewModel<DesignerModel>
    {
        public ToolModel(IContainer container, DesignerModel parent)
            : base(container, parent)
        {
        }

        /// <summary>
        /// Goes back to the selection tool.
        /// </summary>
        [Command]
        public void Select(DocumentModel document)
        {
            document.SetTool(document.SelectTool);
        }

        public bool SelectIsEnabled(DocumentModel document)
        {
            return document != null;
        }
    }
}
