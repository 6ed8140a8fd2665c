/*
 * Treats several elements as one group carrying its own offset, scale, skew, rotation and pivot.
 * Reset records the combined bounding box, zeroes the group values and snapshots each element's
 * visual transform. Every later change to offset, scale, skew or rotation rebuilds the group
 * transform from the fields and reapplies it on top of those snapshots, converted into each
 * element's parent system. Pivot changes only move the stored pivot and touch no element. Once
 * EndTransformOperation runs, the group is re-baselined: after a scale to 2.0 is finished, ScaleX
 * reads 1.0 again while the elements keep their new geometry.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Animations
{
    public class CompositionVisualTransformTarget : ITransformTarget, ISupportVisualTransform
    {
        /// <summary>
        /// Combined box taken at the last Reset; GetAnchorPoint and GetBoundingBoxInSelfSpace read
        /// this snapshot rather than the live elements.
        /// </summary>
        private Rectangle2D bounds;
        private double offsetX;
        private double offsetY;
        private double scaleX = 1.0;
        private double scaleY = 1.0;
        private double rotation;
        private double skewX;
        private double skewY;
        private double pivotX;
        private double pivotY;

        private struct ElementInitData
        {
            public Vector2D Pivot;
            public AffineTransform Transform;
        }

        /// <summary>
        /// Filled for every element by the constructor's Reset and overwritten on each later Reset;
        /// ApplyTransformToElements looks each element up here.
        /// </summary>
        private Dictionary<Element, ElementInitData> startPositions = new Dictionary<Element, ElementInitData>();

        public CompositionVisualTransformTarget(IEnumerable<Element> elements)
        {
            Elements = elements.ToList();
            Reset(true);
        }

        public IList<Element> Elements { get; }

        /// <summary>
        /// resetPivot is true only from the constructor, which centers the pivot on the box;
        /// EndTransformOperation passes false so a moved pivot survives.
        /// </summary>
        private void Reset(bool resetPivot)
        {
            this.bounds = GetGlobalBoundingBox();
            this.offsetX = 0.0;
            this.offsetY = 0.0;
            this.scaleX = 1.0;
            this.scaleY = 1.0;
            this.rotation = 0.0;
            this.skewX = 0.0;
            this.skewY = 0.0;

            if (resetPivot)
            {
                // Example: Left 10, Width 100, Top 20, Height 50 give pivot (60, 45).
                this.pivotX = this.bounds.Left + this.bounds.Width / 2.0;
                this.pivotY = this.bounds.Top + this.bounds.Height / 2.0;
            }

            foreach (var element in this.Elements)
            {
                var pivot = TransformTreeUtilities.PointToWorld(element, new Vector2D(element.PivotX, element.PivotY));
                var transform = TransformTreeUtilities.CreateVisualTransform(element);

                this.startPositions[element] = new ElementInitData {Pivot = pivot, Transform = transform};
            }
        }

        public double OffsetX
        {
            get => this.offsetX;
            set
            {
                // An equal value returns early; any other value rebuilds the group transform and
                // reapplies it to every element.
                if (value != this.offsetX)
                {
                    this.offsetX = value;
                    this.ApplyTransformToElements();
                }
            }
        }

        public double OffsetY
        {
            get => this.offsetY;
            set
            {
                if (value != this.offsetY)
                {
                    this.offsetY = value;
                    this.ApplyTransformToElements();
                }
            }
        }

        public double ScaleX
        {
            get => this.scaleX;
            set
            {
                if (value != this.scaleX)
                {
                    this.scaleX = value;
                    this.ApplyTransformToElements();
                }
            }
        }

        public double ScaleY
        {
            get => this.scaleY;
            set
            {
                if (value != this.scaleY)
                {
                    this.scaleY = value;
                    this.ApplyTransformToElements();
                }
            }
        }

        public double SkewX
        {
            get => this.skewX;
            set
            {
                if (value != this.skewX)
                {
                    this.skewX = value;
                    this.ApplyTransformToElements();
                }
            }
        }

        public double SkewY
        {
            get => this.skewY;
            set
            {
                if (value != this.skewY)
                {
                    this.skewY = value;
                    this.ApplyTransformToElements();
                }
            }
        }

        public double Rotation
        {
            get => this.rotation;
            set
            {
                if (value != this.rotation)
                {
                    this.rotation = value;
                    this.ApplyTransformToElements();
                }
            }
        }

        public double PivotX
        {
            get => this.pivotX;
            set
            {
                // Unlike the other setters this reapplies nothing; elements change only at the
                // next offset, scale, skew or rotation change.
                if (value != this.pivotX)
                {
                    this.pivotX = value;
                }
            }
        }

        public double PivotY
        {
            get => this.pivotY;
            set
            {
                if (value != this.pivotY)
                {
                    this.pivotY = value;
                }
            }
        }

        public Vector2D GetAnchorPoint(Vector2D relativeAnchor)
        {
            var bounds = this.bounds;
            // Box Left 10, Top 20, size 100 by 50 with anchor (1, 0) gives (110, 20) before the
            // group transform maps it.
            var result = bounds.TopLeft + bounds.Size.MultiplyComponents(relativeAnchor);
            var transform = TransformTreeUtilities.CreateVisualTransform(this);
            return transform.Apply(result);
        }

        public Rectangle2D GetBoundingBoxInSelfSpace()
        {
            return this.bounds;
        }

        public Rectangle2D GetGlobalBoundingBox()
        {
            // The first box seeds the result so Empty is never combined with a real box; with no
            // elements, Empty is returned.
            bool first = true;
            Rectangle2D bounds = Rectangle2D.Empty;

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

        public void MovePivot(Vector2D delta)
        {
            this.PivotX += delta.X;
            this.PivotY += delta.Y;
        }

        private void ApplyTransformToElements()
        {
            var transform0 = TransformTreeUtilities.CreateVisualTransform(this);

            foreach (var element in Elements)
            {
                // Starting from the Reset snapshot instead of the current transform keeps settings
                // from compounding: ScaleX set to 2 and then 3 yields 3, not 6.
                var startTransform = this.startPositions[element].Transform;

                var elementTransform = TransformTreeUtilities.ToElementSystem(element.Parent);

                var transform = startTransform * (transform0 * elementTransform);

                TransformUtilities.ApplyTransform(element, transform);
            }
        }

        /// <summary>
        /// Group coordinates are already world coordinates, so both conversions return the point
        /// unchanged.
        /// </summary>
        public Vector2D ToTransformSpace(Vector2D point)
        {
            return point;
        }

        public Vector2D ToWorldSpace(Vector2D point)
        {
            return point;
        }

        public void StartTransformOperation()
        {
        }

        public void EndTransformOperation()
        {
            // Re-reads bounds and per-element transforms and returns the group values to identity
            // while keeping the pivot.
            Reset(false);
        }

        public void SetPivot(Vector2D pivotPoint)
        {
            this.PivotX = pivotPoint.X;
            this.PivotY = pivotPoint.Y;
        }
    }
}
