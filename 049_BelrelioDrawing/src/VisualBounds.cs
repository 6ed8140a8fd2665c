/*
 * Measures the union of the visual bounding boxes of an element or a list of elements. IsNotEmpty
 * tells the case of no measurable content apart from an actual rectangle. Composites recurse into
 * their children, and hidden elements are skipped unless includeInvisible is set. An EmptyVisual
 * counts as no content.
 */
using System.Collections.Generic;


namespace Belrelio.Drawing
{
    public class VisualBounds
    {
        private VisualBounds(Rectangle2D bounds, bool isNotEmpty)
        {
            this.Bounds = bounds;
            this.IsNotEmpty = isNotEmpty;
        }

        public bool IsNotEmpty { get; }
        public Rectangle2D Bounds { get; }

        public static VisualBounds GetVisualBounds(IDrawingElement element, IHitTestContext context, bool includeInvisible = false)
        {
            // A hidden composite skips its whole subtree, even children that are visible
            // themselves.
            if (element.IsVisible || includeInvisible)
            {
                if (element is ICompositeDrawingElement group)
                {
                    return GetVisualBounds(group.Elements, context, includeInvisible);
                }
                else
                {
                    var visual = element.GetVisual(context);
                    if (visual is EmptyVisual)
                    {
                        return new VisualBounds(Rectangle2D.Empty, false);
                    }
                    else
                    {
                        return new VisualBounds(visual.GetBoundingBox(context), true);
                    }
                }
            }
            return new VisualBounds(Rectangle2D.Empty, false);
        }

        public static VisualBounds GetVisualBounds(IEnumerable<IDrawingElement> elements, IHitTestContext context, bool includeInvisible = false)
        {
            bool isNotEmpty = false;
            // The union is built only from non-empty results: the first one is taken as-is and
            // later ones are OR-ed in. An empty or all-hidden list gives Rectangle2D.Empty with
            // IsNotEmpty false.
            Rectangle2D actualBounds = Rectangle2D.Empty;
            foreach (var element in elements)
            {
                var bounds = GetVisualBounds(element, context, includeInvisible);
                if (bounds.IsNotEmpty)
                {
                    if (isNotEmpty)
                    {
                        actualBounds |= bounds.Bounds;
                    }
                    else
                    {
                        isNotEmpty = true;
                        actualBounds = bounds.Bounds;
                    }
                }
            }
            return new VisualBounds(actualBounds, isNotEmpty);
        }
    }
}
