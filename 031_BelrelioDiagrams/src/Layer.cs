/*
 * A stored layer whose bounds are the union of its elements' boxes. It passes invalidation up to
 * its parent when a direct child's bounding box changes.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    [StoredClass("Diagrams.Layer")]
    public class Layer : CompositeElement, ILayer
    {
        public override Rectangle2D GetBoundingBox()
        {
            // Starts from the first element's box, so a default rectangle is never merged in; with
            // no elements, default is returned.
            if (Elements.Count > 0)
            {
                Rectangle2D bounds = Elements[0].GetBoundingBox();
                for (int i = 1; i < Elements.Count; ++i)
                    bounds |= Elements[i].GetBoundingBox();

                return bounds;
            }
            else
                return default;
        }

        protected override void OnReceiveInvalidation(InvalidateNotification notification)
        {
            // Only bounding-box invalidations from direct children are forwarded; all others stop
            // here.
            if (notification.Element.Parent == this && notification.BoundingBoxInvalidated)
                Invalidate(InvalidateMode.Parent);
        }

        public override LayoutElementGroupKind LayoutElementGroupKind => LayoutElementGroupKind.VisualElement;

        public override bool Inseparable => false;
    }
}
