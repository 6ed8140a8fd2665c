/*
 * Finds an element to be replaced by a dragged element and performs the swap. Update hit-tests at
 * the center of the dragged element's bounds and keeps the first hit whose design-time behaviour
 * accepts the dragged type. DrawOverlay marks that target with a red frame and a replace icon.
 * TryReplace moves links and style to the dragged element, puts it at the target's index in the
 * target's parent and gives it the target's logical bounds. Callers run Update during the drag and
 * TryReplace once at its end.
 */
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams;

public class DragReplaceManager
{
    public DragReplaceManager(IContainer container, IDrawingElement element)
    {
        Container = container;
        Element = element;
        ViewModel = Container.Resolve<IViewService>().ViewModel;
    }
    IContainer Container { get; }
    DrawingViewModel ViewModel { get; }
    IDrawingElement Element { get; }

    private bool ValidReplaceTarget(IDrawingElement testObject)
    {
        // The dragged element is excluded because it can be hit at its own center.
        return testObject != Element && Container.Resolve<IDesignTimeBehaviour>(testObject).CanBeReplacedWith(Element.GetType());
    }
    public void Update(Rectangle2D drawingRect)
    {
        var top = ViewModel.HitTestAll(drawingRect.Center, 6);
        // The first qualifying hit wins. When nothing qualifies, a null result clears any earlier
        // target.
        replaceElement = top.Where(el => ValidReplaceTarget(el)).FirstOrDefault();
    }

    public void DrawOverlay(IDrawingContext context)
    {
        const float Radius = 25;
        if (replaceElement is not null)
        {
            var viewBounds = ViewModel.ToView(replaceElement.GetBoundingBox());
            var pen = new Pen(FillPattern.Red, 3);
            context.DrawRectangle(viewBounds.Location, viewBounds.Size, 0, null, pen);
            var outline = FillPattern.White;
            var innerPen = new Pen(FillPattern.Red, 2);
            // The circle is 2 * Radius = 50 view units across and centred on the target's view
            // center, with the replace icon drawn inside it.
            context.DrawEllipse(viewBounds.Center - new Vector2D(Radius), 2 * new Vector2D(Radius), outline, innerPen);
            AdornerPainter.DrawReplaceIcon(context, viewBounds.Center, 15, 10, 0, 30, innerPen);
        }
    }

    public void TryReplace()
    {
        if (replaceElement is not null)
        {
            ConnectionHelper.RedirectLinks(replaceElement as IConnectable, Element as IConnectable);
            StyleHelper.CopyStyle(replaceElement as StyledAutomated, Element as StyledAutomated);

            Container.Resolve<IDesignTimeBehaviour>(replaceElement).OnReplace(Element);
            var oldTransform = Container.Resolve<ITransformer>(replaceElement);
            // Bounds are read while the target is still in place, so the dragged element can take
            // over its exact box below.
            var outline1 = oldTransform.GetLogicalBounds();

            var parent = replaceElement.Parent;
            // The dragged element is detached from its current parent first, so it ends up in only
            // one parent and, when that is the target's parent, the index below is not shifted.
            Element.Parent.Elements.Remove(Element);
            // The index is read after the dragged element has been removed. For example, with the
            // dragged element at 1 and the target at 3 in the same parent, the target is now at 2,
            // and the dragged element is inserted at 2.
            var index = parent.Elements.IndexOf(replaceElement);
            parent.Elements.Remove(replaceElement);

            parent.Elements.Insert(index, Element);

            var newTransform = Container.Resolve<ITransformer>(Element);
            // Applied after insertion, so the dragged element ends up with the replaced element's
            // position and size.
            newTransform.SetLogicalBounds(outline1);
        }
    }

    /// <summary>
    /// The current replacement target, or null when no valid target lies under the drag.
    /// </summary>
    IDrawingElement replaceElement;
}
