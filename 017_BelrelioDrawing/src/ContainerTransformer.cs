using Belrelio.Dispatch;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Base class for <see cref="IContainerTransformer"/>.
    /// </summary>
    /// <typeparam name="T">Type of transformated <see cref="IDrawingElement"/>.</typeparam>
    public abstract class ContainerTransformer<T> : Transformer<T>, IContainerTransformer
        where T : class, IDrawingElement
    {
        /// <summary>
        /// <see cref="List{T}"/> of child transformers.
        /// </summary>
        private List<ITransformer> childTransformers;

        /// <summary>
        /// Last logical bounds.
        /// </summary>
        private LogicalBounds lastLogicalBounds;

        /// <summary>
        /// Logical bounds when transformation was started.
        /// </summary>
        private LogicalBounds startLogicalBounds;

        /// <summary>
        /// Contains bounds and logical bounds when transformation was started for
        /// each element.
        /// </summary>
        private readonly Dictionary<ITransformer, LogicalBounds> startLogicalBoundsElement =
                        new Dictionary<ITransformer, LogicalBounds>();

        /// <summary>
        /// Indicates wherether transformation operation is started.
        /// </summary>
        protected bool inTransformOperation;

        /// <summary>
        /// Indicates wherether calculation was done.
        /// </summary>
        private bool firstRecalc;

        /// <summary>
        /// Returns <see cref="IDrawingElement"/>'s collection,
        /// for witch will be created child references.
        /// </summary>
        /// <returns>Collection of <see cref="IDrawingElement"/>.</returns>
        public abstract IEnumerable<IDrawingElement> GetChildren();

        /// <summary>
        /// Returns <see cref="List{T}"/> of child <see cref="IDrawingElement"/> references.
        /// </summary>
        public IList<ITransformer> ChildTransformers
        {
            get
            {
                // Resolved lazily once and cached; later changes to GetChildren are not picked up.
                if (childTransformers == null)
                    childTransformers = GetChildren()
                        .Select(child => Container.Resolve<ITransformer>(child)).ToList();
                return childTransformers;
            }
        }

        /// <summary>
        /// Starts transform operation.
        /// </summary>
        public void StartTransform()
        {
            inTransformOperation = true;
        }

        /// <summary>
        /// Ends transform operation.
        /// </summary>
        public void EndTransform()
        {
            inTransformOperation = false;
        }

        /// <inheritdoc/>
        public override void Move(Vector2D delta)
        {
            // Only the location is shifted; size and rotation stay unchanged.
            lastLogicalBounds.Location += delta;
            foreach (var childTransformer in ChildTransformers)
                childTransformer.Move(delta);
        }

        /// <inheritdoc/>
        public override void Rotate(Vector2D pivot, double angle)
        {
            lastLogicalBounds = lastLogicalBounds.ApplyAffineTransform(AffineTransform.CreateRotateTransform(pivot, angle));
            foreach (var childTransformer in ChildTransformers)
                childTransformer.Rotate(pivot, angle);
            // Copies the new rotation back to the element so that GetRotation stays consistent
            // with the bounds.
            RefreshRotation();
        }

        /// <inheritdoc/>
        public override LogicalBounds GetLogicalBounds()
        {
            // During a transform, bounds are recalculated only until the first successful
            // recalculation; after that the cached value is returned so child updates do not feed
            // back into the frame.
            if (!inTransformOperation || !firstRecalc)
                RecalcLogicalBounds();
            return lastLogicalBounds;
        }

        /// <inheritdoc/>
        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            // Skipping near-equal bounds (within 1e-09) avoids rebuilding and reapplying the same
            // transform.
            if (newLogicalBounds.Equals(lastLogicalBounds, 1e-09))
                return;
            // The transform is built from the start bounds rather than the last ones, so repeated
            // resize steps do not accumulate rounding error.
            var transform = LogicalBounds.BuildAffineTransform(startLogicalBounds, newLogicalBounds);
            ApplyAffineTransformToStart(transform);
            lastLogicalBounds = newLogicalBounds;
            // Runs after the new bounds are stored, because it reads lastLogicalBounds.
            FixDegenarate();
            RefreshRotation();
        }

        /// <summary>
        /// Applies <see cref="AffineTransform"/>. Transforms from start.
        /// </summary>
        /// <param name="transform"></param>
        private void ApplyAffineTransformToStart(AffineTransform transform)
        {
            lastLogicalBounds = startLogicalBounds.ApplyAffineTransform(transform);
            foreach (var childTransformer in ChildTransformers)
            {
                // Each child is first reset to its recorded start bounds, so the transform is
                // absolute rather than incremental; a child seen for the first time records its
                // current bounds as its start.
                if (startLogicalBoundsElement.ContainsKey(childTransformer))
                    childTransformer.SetLogicalBounds(startLogicalBoundsElement[childTransformer]);
                else
                    startLogicalBoundsElement[childTransformer] = childTransformer.GetLogicalBounds();
                childTransformer.ApplyAffineTransform(transform);
            }
            RefreshRotation();
        }

        /// <inheritdoc/>
        public override void ApplyAffineTransform(AffineTransform transform)
        {
            lastLogicalBounds = lastLogicalBounds.ApplyAffineTransform(transform);
            var childTransformers = ChildTransformers;
            foreach (var childTransformer in childTransformers)
                childTransformer.ApplyAffineTransform(transform);            
            RefreshRotation();
        }

        /// <summary>
        /// Fix degenerate logical bounds.
        /// </summary>
        private void FixDegenarate()
        {
            var childTransformers = ChildTransformers;
            // When every child has collapsed to zero area but the frame still has area, the
            // children are stretched to the frame so they can be resized back.
            if (Math.Abs(childTransformers.Sum(transformer => transformer.GetLogicalBounds().Square)) < 1e-09 && lastLogicalBounds.Square > 1e-09)
            {
                foreach (var childTransformer in childTransformers)
                    childTransformer.SetLogicalBounds(lastLogicalBounds);
            }
        }

        /// <summary>
        /// Recalculates bounds.
        /// </summary>
        public void RecalcLogicalBounds()
        {
            var childTransformers = ChildTransformers;
            if (childTransformers == null)
                return;
            Dictionary<ITransformer, LogicalBounds> lb = new Dictionary<ITransformer, LogicalBounds>();
            double square = 0d;
            foreach (var childTransformer in childTransformers)
            {
                lb[childTransformer] = childTransformer.GetLogicalBounds();
                square += lb[childTransformer].Square;
            }

            // The frame is built around the children at the element's current rotation, so a
            // rotated group keeps its angle.
            var lbTemp = LogicalBoundsHelper.BuildLogicalBoundsWithRotation(childTransformers, GetRotation().ConvertToRadians());
            square += lbTemp.Square;
            lastLogicalBounds = lbTemp;
            // Zero total area means nothing measurable, so the start state and firstRecalc are
            // left untouched.
            if (Math.Abs(square) < 1e-09)
                return;
            // Start bounds are recorded here, which is why RecalcLogicalBounds must run before
            // SetLogicalBounds in a transform.
            lastLogicalBounds = startLogicalBounds = lbTemp;
            foreach (var kvp in lb)
                startLogicalBoundsElement[kvp.Key] = kvp.Value;
            firstRecalc = true;
        }

        /// <summary>
        /// Refresh element logical state, if it implements <see cref="ISupportRotation"/>.
        /// </summary>
        public void RefreshRotation()
        {
            if(Element is ISupportRotation supportRotation)
                supportRotation.Rotation = lastLogicalBounds.Rotation; 
        }

        /// <summary>
        /// Returns angle rotation.
        /// </summary>
        /// <returns></returns>
        public double GetRotation()
        {
            if (Element is ISupportRotation supportRotation)
                return supportRotation.Rotation;
            // Without ISupportRotation, the rotation of the last computed bounds is used instead.
            return lastLogicalBounds.Rotation;
        }

        /// <inheritdoc/>
        public override void Flip(Direction direction)
        {
            // Flip works on the children directly and does not update lastLogicalBounds.
            FlipUtilities.FlipCollection(GetChildren(), Container, direction);
        }
    }
}
