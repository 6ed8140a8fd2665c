using System.Linq;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// What the Android panels ask of the document model and the newest DocumentModel does not hold:
    /// replacing the one selected shape with a toolbox item's shape (as 031's DragReplaceManager
    /// replaces a shape that another is dropped on), and choosing the element that the selection's
    /// hyperlinks lead to, with 031's ChooseHyperlinkTool.
    /// </summary>
    public static class DocumentModelExtensions
    {
        public static bool CanReplace(this DocumentModel doc, ToolboxItem item)
        {
            var target = doc.SelectionService.PrimarySelection as IDrawingElement;
            return doc.SelectionService.Selection.Count == 1 && target != null
                && doc.LocalContainer.Resolve<IDesignTimeBehaviour>(target).CanBeReplacedWith(item.Create(doc.LocalContainer)[0].GetType());
        }

        /// <summary>
        /// One transaction, so one undo brings the old shape back with its links.
        /// </summary>
        public static void Replace(this DocumentModel doc, ToolboxItem item)
        {
            var old = (IDrawingElement)doc.SelectionService.PrimarySelection;
            var element = (IDrawingElement)item.Create(doc.LocalContainer)[0];
            if (!(item is CustomToolboxItem))
                doc.LocalContainer.Resolve<IInitializer>(element).Drop(Vector2D.Empty);
            doc.ChangeTracker.BeginTransaction();
            ConnectionHelper.RedirectLinks(old as IConnectable, element as IConnectable);
            StyleHelper.CopyStyle(old as StyledAutomated, element as StyledAutomated);
            doc.LocalContainer.Resolve<IDesignTimeBehaviour>(old).OnReplace(element);
            var bounds = doc.LocalContainer.Resolve<ITransformer>(old).GetLogicalBounds();
            var parent = old.Parent;
            var index = parent.Elements.IndexOf(old);
            parent.Elements.Remove(old);
            parent.Elements.Insert(index, element);
            doc.LocalContainer.Resolve<ITransformer>(element).SetLogicalBounds(bounds);
            doc.SelectionService.Select(element, SelectionMode.Replace);
            doc.ChangeTracker.CommitTransaction();
        }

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
