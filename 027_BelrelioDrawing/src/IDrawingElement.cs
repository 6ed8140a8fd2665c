/*
 * Contract for a drawable element: parent, visibility, lock state, bounding box, drawing onto an
 * IDrawingContext, and an Invalidated event.
 */
using Belrelio;
using Belrelio.Drawing;
using System;

namespace Belrelio.Drawing
{
    public interface IDrawingElement
    {
        ICompositeDrawingElement Parent { get; }
        bool IsVisible { get; }
        bool IsLocked { get; }
        Rectangle2D GetBoundingBox();
        void Draw(IDrawingContext context);

        event EventHandler<InvalidateNotification> Invalidated;
    }
}
