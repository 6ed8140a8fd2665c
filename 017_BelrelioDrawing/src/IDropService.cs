/*
 * Drop target contract: test whether an object is accepted, track drag enter, over and leave at
 * positions, perform the drop, and draw an overlay.
 */
namespace Belrelio.Drawing
{
    public interface IDropService
    {
        bool Accepts(object dropObject);

        void DragEnter(object dropObject, Vector2D position);
        void DragLeave(object dropObject, Vector2D position);
        DragDropState DragOver(object dropObject, Vector2D position);
        void Drop(object dropObject, Vector2D position);

        void DrawOverlay(IDrawingContext context);
    }
}
