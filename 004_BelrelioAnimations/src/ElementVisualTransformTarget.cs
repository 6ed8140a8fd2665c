/*
 * Adapts an Element to the transform interfaces. Offset, scale, skew, rotation and pivot read and
 * write straight through to the wrapped element. The remaining methods convert points between
 * world space, the element's own space and its parent's space through TransformTreeUtilities.
 * Pivot changes are passed to UpdatePivot as a delta in element space. Starting and ending a
 * transform operation do nothing here.
 */
namespace Belrelio.Animations
{
    /// <summary>
    /// Element transform target.
    /// </summary>
    public class ElementVisualTransformTarget : ITransformTarget, ISupportVisualTransform
    {
        /// <summary>
        /// The element is not checked for null; every member dereferences it.
        /// </summary>
        public ElementVisualTransformTarget(Element element)
        {
            Element = element;
        }

        /// <summary>
        /// Gets the target element.
        /// </summary>
        public Element Element
        {
            get;
        }

        public double OffsetX
        {
            get
            {
                return Element.OffsetX;
            }

            set
            {
                Element.OffsetX = value;
            }
        }

        public double OffsetY
        {
            get
            {
                return Element.OffsetY;
            }

            set
            {
                Element.OffsetY = value;
            }
        }

        public double ScaleX
        {
            get
            {
                return Element.ScaleX;
            }

            set
            {
                Element.ScaleX = value;
            }
        }

        public double ScaleY
        {
            get
            {
                return Element.ScaleY;
            }

            set
            {
                Element.ScaleY = value;
            }
        }

        public double SkewX
        {
            get
            {
                return Element.SkewX;
            }

            set
            {
                Element.SkewX = value;
            }
        }

        public double SkewY
        {
            get
            {
                return Element.SkewY;
            }

            set
            {
                Element.SkewY = value;
            }
        }

        public double Rotation
        {
            get
            {
                return Element.Rotation;
            }

            set
            {
                Element.Rotation = value;
            }
        }

        public double PivotX
        {
            get
            {
                return Element.PivotX;
            }

            set
            {
                Element.PivotX = value;
            }
        }

        public double PivotY
        {
            get
            {
                return Element.PivotY;
            }

            set
            {
                Element.PivotY = value;
            }
        }

        public Rectangle2D GetGlobalBoundingBox()
        {
            // The global box uses GetBoundingBox with no argument, while GetBoundingBoxInSelfSpace
            // passes the element itself to get the box in its own coordinates.
            return Element.GetBoundingBox();
        }

        public Rectangle2D GetBoundingBoxInSelfSpace()
        {
            return Element.GetBoundingBox(Element); 
        }

        public void MovePivot(Vector2D delta)
        {
            // The delta is handed to UpdatePivot unchanged, so callers must supply it in the
            // element's space.
            TransformTreeUtilities.UpdatePivot(Element, delta);
        }

        /// <summary>
        /// Turns an absolute point into a relative move. The point is mapped into element space and
        /// the current pivot is subtracted: a pivot at (10, 10) and a point mapping to (25, 5) give
        /// delta (15, -5).
        /// </summary>
        public void SetPivot(Vector2D newPivot)
        {
            // pivot is local 
            Vector2D diff = TransformTreeUtilities.PointToElement(Element, newPivot) - new Vector2D(PivotX, PivotY);            
            TransformTreeUtilities.UpdatePivot(Element, diff);
        }

        /// <summary>
        /// The relative anchor is a fraction of the local box: box top-left (0, 0), size (100, 40)
        /// and anchor (0.5, 0.5) give local (50, 20), which is then mapped to world space.
        /// </summary>
        public Vector2D GetAnchorPoint(Vector2D relativeAnchor)
        {
            Rectangle2D r = Element.GetBoundingBox(Element);
            Vector2D localDesiredPoint = r.TopLeft + r.Size.MultiplyComponents(relativeAnchor);
            return TransformTreeUtilities.PointToWorld(Element, localDesiredPoint);
        }

        /// <summary>
        /// Transform space here is the parent's space, not the element's own; ToWorldSpace is its
        /// inverse through the same parent.
        /// </summary>
        public Vector2D ToTransformSpace(Vector2D point)
        {
            return TransformTreeUtilities.PointToElement(Element.Parent, point);
        }

        public Vector2D ToWorldSpace(Vector2D point)
        {
            return TransformTreeUtilities.PointToWorld(Element.Parent, point);
        }

        /// <summary>
        /// No setup or cleanup is needed around a transform operation for a plain element.
        /// </summary>
        public void StartTransformOperation()
        {
        }

        public void EndTransformOperation()
        {
        }
    }
}
