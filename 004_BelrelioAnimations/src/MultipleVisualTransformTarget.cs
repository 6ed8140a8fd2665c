/*
 * Presents a multi-element selection through one primary element. Every getter reads the primary
 * element, while the offset, scale, skew and rotation setters write the same value onto each
 * element in Elements. Pivot, self-space bounds, anchors and coordinate conversions all use the
 * primary element and its parent. The start and end hooks do nothing, so changes land on the
 * elements immediately.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Animations
{
    public class MultipleVisualTransformTarget : ITransformTarget, ISupportVisualTransform
    {
        public MultipleVisualTransformTarget(Element element, IEnumerable<Element> elements)
        {
            Element = element;
            Elements = elements.ToList();
        }

        public Element Element { get; }

        public IList<Element> Elements { get; }

        public double OffsetX
        {
            get => Element.OffsetX;
            // Each element receives the same absolute value, so elements that started with
            // different offsets end up equal rather than shifted.
            set
            {
                foreach (var element in Elements)
                    element.OffsetX = value;
            }
        }

        public double OffsetY
        {
            get => Element.OffsetY;
            set
            {
                foreach (var element in Elements)
                    element.OffsetY = value;
            }
        }

        public double ScaleX
        {
            get => Element.ScaleX;
            set
            {
                foreach (var element in Elements)
                    element.ScaleX = value;
            }
        }

        public double ScaleY
        {
            get => Element.ScaleY;
            set
            {
                foreach (var element in Elements)
                    element.ScaleY = value;
            }
        }

        public double SkewX
        {
            get => Element.SkewX;
            set
            {
                foreach (var element in Elements)
                    element.SkewX = value;
            }
        }

        public double SkewY
        {
            get => Element.SkewY;
            set
            {
                foreach (var element in Elements)
                    element.SkewY = value;
            }
        }

        public double Rotation
        {
            get => Element.Rotation;
            set
            {
                foreach (var element in Elements)
                    element.Rotation = value;
            }
        }

        public double PivotX
        {
            get => Element.PivotX;
            // Only the primary element's pivot changes; the other elements keep theirs.
            set => Element.PivotX = value;
        }

        public double PivotY
        {
            get => Element.PivotY;
            set => Element.PivotY = value;
        }

        public Rectangle2D GetGlobalBoundingBox()
        {
            bool first = true;
            Rectangle2D bounds = Rectangle2D.Empty;

            // The first box seeds the result; an empty Elements returns Rectangle2D.Empty.
            foreach (var element in Elements)
            {
                if (first)
                {
                    first = false;
                    bounds = element.GetBoundingBox();
                }
                else
                {
                    bounds |= element.GetBoundingBox();
                }
            }
            return bounds;
        }

        public Rectangle2D GetBoundingBoxInSelfSpace()
        {
            // Bounds of the primary element in its own coordinate system, unlike
            // GetGlobalBoundingBox, which combines every element's box.
            return Element.GetBoundingBox(Element);
        }

        public void MovePivot(Vector2D delta)
        {
            TransformTreeUtilities.UpdatePivot(Element, delta);
        }

        public Vector2D GetAnchorPoint(Vector2D relativeAnchor)
        {
            // Anchor (0.5, 0.5) picks the center of those self-space bounds, which is then mapped
            // to world coordinates.
            var bounds = Element.GetBoundingBox(Element);
            var result = bounds.TopLeft + bounds.Size.MultiplyComponents(relativeAnchor);
            return TransformTreeUtilities.PointToWorld(Element, result);
        }

        public Vector2D ToTransformSpace(Vector2D point)
        {
            // Transform space is the primary element's parent system, and ToWorldSpace maps back
            // from it.
            return TransformTreeUtilities.PointToElement(Element.Parent, point);
        }

        public Vector2D ToWorldSpace(Vector2D point)
        {
            return TransformTreeUtilities.PointToWorld(Element.Parent, point);
        }

        public void StartTransformOperation()
        {
        }

        public void EndTransformOperation()
        {
        }

        public void SetPivot(Vector2D pivotPoint)
        {
            // The world point is mapped into the primary element's space and the current pivot is
            // subtracted: a point mapping to (30, 40) with pivot (10, 10) gives delta (20, 30) for
            // UpdatePivot.
            var delta = TransformTreeUtilities.PointToElement(Element, pivotPoint) - new Vector2D(PivotX, PivotY);
            TransformTreeUtilities.UpdatePivot(Element, delta);
        }
    }
}
