using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

/// <summary>
/// Draws and hit tests diagram elements. A composite's own visual is the union of its children's,
/// so composites are walked child by child instead of being drawn or tested whole.
/// </summary>
public sealed class DiagramProjector : IProjector
{
    public static readonly DiagramProjector Instance = new DiagramProjector();

    /// <summary>
    /// Draws an element inside one StartElement/EndElement pair. An accepted composite draws all its
    /// children, a rejected one passes the filter on to them; under an inverted filter the accepted
    /// elements are the ones left out.
    /// </summary>
    public void Draw(IDrawingElement element, IDrawingContext context, Func<IDrawingElement, bool> filter = null, bool invertFilter = false)
    {
        if (!element.IsVisible)
            return;

        var accepted = filter == null || filter(element);

        context.StartElement(element);
        if (element is ICompositeDrawingElement composite)
        {
            if (!(invertFilter & accepted))
            {
                foreach (var child in composite.Elements)
                {
                    if (accepted)
                        Draw(child, context, null);
                    else
                        Draw(child, context, filter, invertFilter);
                }
            }
        }
        else if (accepted != invertFilter)
        {
            element.GetVisual(context).Draw(context);
        }
        context.EndElement(element);
    }

    /// <summary>
    /// Returns the topmost hit, or null; children are searched from last to first, so the one drawn
    /// last, which lies on top, wins.
    /// </summary>
    public IDrawingElement HitTest(IDrawingElement element, Vector2D point, double tolerance, IHitTestContext context)
    {
        if (!element.IsVisible || element.IsLocked)
            return null;

        if (element is ICompositeDrawingElement composite)
        {
            for (int i = composite.Elements.Count - 1; i >= 0; i--)
            {
                var hit = HitTest(composite.Elements[i], point, tolerance, context);
                if (hit != null)
                    return hit;
            }
            return null;
        }
        if (element.GetVisual(context).HitTest(point, tolerance, context))
            return element;
        return null;
    }

    /// <summary>
    /// Yields every hit, inner elements first; each hit also yields its outward chain.
    /// </summary>
    public IEnumerable<IDrawingElement> HitTestAll(IDrawingElement element, Vector2D point, double tolerance, IHitTestContext context)
    {
        if (!element.IsVisible || element.IsLocked)
            yield break;

        if (element is ICompositeDrawingElement composite)
        {
            for (int i = composite.Elements.Count - 1; i >= 0; i--)
            {
                foreach (var hit in HitTestAll(composite.Elements[i], point, tolerance, context))
                    yield return hit;
            }
        }
        else if (element.GetVisual(context).HitTest(point, tolerance, context))
        {
            foreach (var p in DrawingTreeUtilities.OutwardAll(element))
                yield return p;
        }
    }

    /// <summary>
    /// Like HitTestAll, but a leaf counts as hit when the point lies in its bounding box widened by
    /// the tolerance, and its visual is tested only when the box misses.
    /// </summary>
    public IEnumerable<IDrawingElement> HitTestAllByBounds(IDrawingElement element, Vector2D point, double tolerance, IHitTestContext context)
    {
        if (!element.IsVisible || element.IsLocked)
            yield break;

        if (element is ICompositeDrawingElement composite)
        {
            foreach (var child in composite.Elements.Reverse())
            {
                foreach (var hit in HitTestAllByBounds(child, point, tolerance, context))
                    yield return hit;
            }
        }
        else
        {
            var bbox = element.GetBoundingBox().Inflate(tolerance);
            if (!bbox.Contains(point) && !element.GetVisual(context).HitTest(point, tolerance, context))
                yield break;

            foreach (var p in DrawingTreeUtilities.OutwardAll(element))
                yield return p;
        }
    }

    /// <summary>
    /// A composite's bounds are the union of its visible children's bounds.
    /// </summary>
    public Rectangle2D GetVisualBounds(IDrawingElement element, IHitTestContext context)
    {
        if (element is ICompositeDrawingElement composite)
            return Rectangle2D.UnionAll(composite.Elements.Where(e => e.IsVisible).Select(e => GetVisualBounds(e, context)));
        return element.GetVisual(context).GetBoundingBox(context);
    }
}
