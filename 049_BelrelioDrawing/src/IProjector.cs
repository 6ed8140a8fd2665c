/*
 * Draws an element tree into a drawing context, hit tests it for a single hit, all hits, or all
 * hits by bounds, and computes visual bounds. An optional filter picks the elements to draw, and
 * invertFilter flips that choice.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing;

public interface IProjector
{
    void Draw(IDrawingElement element, IDrawingContext context, Func<IDrawingElement, bool> filter = default
        , bool invertFilter = false);
    IDrawingElement HitTest(IDrawingElement element, Vector2D point, double tolerance, IHitTestContext context);
    IEnumerable<IDrawingElement> HitTestAll(IDrawingElement element, Vector2D point, double tolerance, IHitTestContext context);
    IEnumerable<IDrawingElement> HitTestAllByBounds(IDrawingElement element, Vector2D point, double tolerance, IHitTestContext context);
    Rectangle2D GetVisualBounds(IDrawingElement element, IHitTestContext context);
}
