/*
 * Extends element dragging with drop-to-replace. If the toolbox drop-mode flag is set when the
 * drag starts, a DragReplaceManager follows the dragged element's bounds on every move and draws
 * the overlay. On release it swaps out the element found under it.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

/// <summary>
/// Обрабатывает Dragged Element
/// </summary>
public class DragReplaceBehaviour : MoveBehaviour<Element>
{
    public override void Move(Vector2D delta)
    {
        base.Move(delta);
        if (manager != null) 
            manager.Update(Element.GetBoundingBox());
    }

    public override void StartTransform()
    {
        base.StartTransform();
        // The flag is read only here, so it must already be set when the drag begins for the drag
        // to do replacement.
        if (ToolboxDropService.HackDropMode)
            manager = new DragReplaceManager(Container, Element);
    }

    public override void EndTransform()
    {
        base.EndTransform();
        if (manager != null)
            manager.TryReplace();
        // Cleared after every drag, so a later drag without drop mode neither draws nor replaces.
        manager = null;
    }
    public override void DrawOverlay(IDrawingContext context)
    {
        if (manager is not null)
            manager.DrawOverlay(context);
    }
    DragReplaceManager manager;
}
