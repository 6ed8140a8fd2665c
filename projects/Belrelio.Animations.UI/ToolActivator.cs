using Belrelio.Drawing;
using Belrelio.Drawing.UI;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// Switches a document's tool on by a settable IsActive (for a toggle in the UI): true makes the tool the
    /// document's current tool, false goes back to the document's select tool.
    /// </summary>
    public class ToolActivator : Observable
    {
        private readonly DocumentModel documentModel;

        public ToolActivator(DocumentModel documentModel, Tool tool)
        {
            this.documentModel = documentModel;
            Tool = tool;
        }

        public Tool Tool { get; }

        public bool IsActive
        {
            get { return documentModel.Tool == Tool; }
            set
            {
                if (IsActive != value)
                {
                    documentModel.Tool = value ? Tool : documentModel.SelectTool;
                    RaisePropertyChanged(nameof(IsActive));
                }
            }
        }
    }
}
