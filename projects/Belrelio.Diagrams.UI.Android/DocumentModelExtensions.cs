using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// What the Android panels ask of the document model and the newest DocumentModel does not hold:
    /// choosing the element that the selection's hyperlinks lead to, with 031's ChooseHyperlinkTool.
    /// </summary>
    public static class DocumentModelExtensions
    {
        /// <summary>
        /// The next tap on an element links the selection to it; then the tool that was current
        /// comes back.
        /// </summary>
        public static void ChooseHyperlink(this DocumentModel doc)
        {
            var tool = new ChooseHyperlinkTool(doc.LocalContainer) { PreviousTool = doc.Tool };
            tool.SetObjectsToEdit(doc.SelectionService.Selection.OfType<ISupportHyperlink>());
            doc.Tool = tool;
        }
    }
}
