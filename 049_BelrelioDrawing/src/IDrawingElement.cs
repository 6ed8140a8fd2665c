/*
 * Basic element contract: parent link, visibility and lock flags, bounding box, a visual built
 * with a text measurer, and invalidation events.
 */
using System;

namespace Belrelio.Drawing;

public interface IDrawingElement
{
    ICompositeDrawingElement Parent { get; }
    bool IsVisible { get; set; }
    bool IsLocked { get; set; }

    Rectangle2D GetBoundingBox();
    Visual GetVisual(ITextMeasure measure);

    event EventHandler<InvalidateNotification> Invalidated;
}
