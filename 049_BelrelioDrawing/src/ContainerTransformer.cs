/*
 * Keeps a container element's logical bounds in step with its child transformers. Moves, rotations
 * and affine transforms update a cached bounds value and are passed on to every child transformer.
 * SetLogicalBounds works from a snapshot taken by RecalcLogicalBounds: it resets each child to its
 * snapshot, then applies one transform from the start bounds to the requested bounds, so repeated
 * resizes don't compound. StartTransform and EndTransform bracket an operation during which
 * GetLogicalBounds stops recalculating after its first successful recalculation. After a change,
 * the bounds rotation is copied to the element when it supports rotation.
 */
using System.Linq;
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public abstract class ContainerTransformer<T> : Transformer<T>, IContainerTransformer
        where T : class, IDrawingElement
    {
        /// <summary>
        /// Holds each child's bounds from the last non-degenerate recalculation, or from first use
        /// in ApplyAffineTransformToStart. SetLogicalBounds transforms the children from these
        /// values.
        /// </summary>
        private readonly Dictionary<ITransformer, LogicalBounds> startLogicalBoundsElement =
            new Dictionary<ITransformer, LogicalBounds>();
        private List<ITransformer> childTransformers;
        private LogicalBounds lastLogicalBounds;
        private LogicalBounds startLogicalBounds;

        /// <summary>
        /// Built on first read by resolving a transformer for each child through Container, then
        /// reused. Children that GetChildren returns later are not added.
        /// </summary>
        public IList<ITransformer> ChildTransformers
        {
            get
            {
                if (childTransformers == null)
                {
                    childTransformers =
                        GetChildren().Select(child => Container.Resolve<ITransformer>(child)).ToList();
                }

                return childTransformers;
            }
        }

        protected bool inTransformOperation;
        private bool firstRecalc = false;

        public abstract IEnumerable<IDrawingElement> GetChildren();

        #region Implementation of IContainerTransformer

        public void StartTransform()
        {
            inTransformOperation = true;
        }

        public void EndTransform()
        {
            inTransformOperation = false;
        }

        #endregion

        public override void Move(Vector2D delta)
        {
            // Only the location shifts, so the Square and rotation of the cached bounds stay the
            // same.
            lastLogicalBounds.Location += delta;
            foreach (var transformer in ChildTransformers)
            {
                transformer.Move(delta);
            }
        }

        public override void Rotate(Vector2D pivot, double angle)
        {
            // The cache and every child are rotated about the same pivot, then the new rotation is
            // pushed to the element.
            lastLogicalBounds =
                lastLogicalBounds.ApplyAffineTransform(AffineTransform.CreateRotateTransform(pivot, angle));
            foreach (var transformer in ChildTransformers)
            {
                transformer.Rotate(pivot, angle);
            }
            RefreshRotation();
        }

        public override LogicalBounds GetLogicalBounds()
        {
            // Outside a transform operation the bounds are always rebuilt from the children.
            // Inside one they are rebuilt only until firstRecalc is set; after that the cached
            // value, kept current by moves and transforms, is returned.
            if( !inTransformOperation || !firstRecalc )
                RecalcLogicalBounds();
            return lastLogicalBounds;
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            // Bounds within 1e-9 of the current ones are ignored, so setting the same value does
            // no work on the children.
            if (newLogicalBounds.Equals(lastLogicalBounds, 1e-9)) return;
            // The transform maps the snapshot bounds, not the current ones, onto the target.
            // Applied to the snapshot, it gives the target no matter which resizes came before.
            var transform = LogicalBounds.BuildAffineTransform(startLogicalBounds, newLogicalBounds);

            ApplyAffineTransformToStart(transform);
            lastLogicalBounds = newLogicalBounds;
            FixDegenarate();
            RefreshRotation();
        }

        private void ApplyAffineTransformToStart(AffineTransform transform)
        {
            lastLogicalBounds = startLogicalBounds.ApplyAffineTransform(transform);

            foreach (var transformer in ChildTransformers)
            {
                // A child with a snapshot is reset to it before the transform. A child seen for
                // the first time has its current bounds recorded as its snapshot and is
                // transformed from there.
                if (startLogicalBoundsElement.ContainsKey(transformer))
                    transformer.SetLogicalBounds(startLogicalBoundsElement[transformer]);
                else
                    startLogicalBoundsElement[transformer] = transformer.GetLogicalBounds();
                transformer.ApplyAffineTransform(transform);
            }
            RefreshRotation();
        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {
            lastLogicalBounds = lastLogicalBounds.ApplyAffineTransform(transform);
            foreach (var transformer in ChildTransformers)
            {
                transformer.ApplyAffineTransform(transform);
            }
            RefreshRotation();
        }

        private void FixDegenarate()
        {
            var children = ChildTransformers;
            // Example: two children with Square 0 and a container Square of 12, so each child is
            // set to the container bounds. If the container Square is also 0, nothing changes.
            double sumSq = (from transformer in children select transformer.GetLogicalBounds().Square).Sum();
            if (Math.Abs(sumSq) < 1e-9 && lastLogicalBounds.Square > 1e-9)
            {
                foreach (var transformer in children)
                {
                    transformer.SetLogicalBounds(lastLogicalBounds);
                }
            }
        }
        public void RecalcLogicalBounds()
        {
            var children = ChildTransformers;
            if (children == null)
                return;

            Dictionary<ITransformer, LogicalBounds> childrenLogicalBounds =
                new Dictionary<ITransformer, LogicalBounds>();
            double sumSq = 0;

            foreach (var transformer in children)
            {
                childrenLogicalBounds[transformer] = transformer.GetLogicalBounds();
                sumSq += childrenLogicalBounds[transformer].Square;
            }

            // The result encloses all children at the element's current rotation, converted to
            // radians.
            var res = LogicalBoundsHelper.BuildLogicalBoundsWithRotation(
                children, GeometryUtilities.ConvertToRadians(GetRotation()));
            sumSq += res.Square;
            lastLogicalBounds = res;

            // When the Square values of the children and the result sum to under 1e-9, the result
            // is cached but the snapshot and firstRecalc stay as they were. A later
            // SetLogicalBounds then still transforms from the last non-degenerate state.
            if (Math.Abs(sumSq) < 1e-9)
                return;
            lastLogicalBounds = startLogicalBounds = res;
            foreach (var kvp in childrenLogicalBounds)
                startLogicalBoundsElement[kvp.Key] = kvp.Value;
            firstRecalc = true;
        }

        public void RefreshRotation()
        {
            // Elements without ISupportRotation are left alone; the cached bounds keep the
            // rotation.
            ISupportRotation sr = Element as ISupportRotation;
            if (sr != null)
                sr.Rotation = lastLogicalBounds.Rotation;
        }

        public double GetRotation()
        {
            // The element's own rotation takes precedence over the cached bounds, and
            // RecalcLogicalBounds builds the bounds around it.
            ISupportRotation sr = Element as ISupportRotation;
            if (sr != null)
                return sr.Rotation;
            return lastLogicalBounds.Rotation;
        }

        /// <inheritdoc/>
        public override void Flip(Direction direction)
        {
            // Flipping works on the drawing elements and leaves the cached bounds untouched.
            // Outside a transform operation, the next GetLogicalBounds rebuilds them from the
            // children.
            FlipUtilities.FlipCollection(GetChildren(), Container, direction);
        }
    }
}
