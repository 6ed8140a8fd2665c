/*
 * Move behaviour for a single element. Transforms, moves and rotations go through
 * RelatedTransformHelper with a one-element array, while bounds are read and written through the
 * ITransformer that the container resolves for the element.
 */
using Belrelio;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class DefaultMoveBehaviour<T> : MoveBehaviour<T>
        where T : class, IDrawingElement
    {
        public override void ApplyAffineTransform(AffineTransform transform)
        {
            // Element is wrapped in a one-element array, the form the helper takes.
            RelatedTransformHelper.ApplyAffineTransform(Container, transform, new T[] { Element });
        }

        public override void Move(Vector2D delta)
        {
            RelatedTransformHelper.Move(Container, delta, new T[] { Element });
        }

        public override void Rotate(Vector2D pivot, double angle)
        {
            RelatedTransformHelper.Rotate(Container, pivot, angle, new T[] { Element });
        }

        public override LogicalBounds GetLogicalBounds()
        {
            // Each call resolves the ITransformer again instead of caching one.
            return Container.Resolve<ITransformer>(Element).GetLogicalBounds();
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            Container.Resolve<ITransformer>(Element).SetLogicalBounds(newLogicalBounds);
        }

        /// <summary>
        /// Empty overrides: any StartTransform or EndTransform on Base is not reached from here.
        /// </summary>
        public override void StartTransform()
        {
        }

        public override void EndTransform()
        {
        }

        public override Rectangle2D? GetSnapBoundingBox()
        {
            // The snap box is derived from the current logical bounds via GetBoundingBox.
            return GetLogicalBounds().GetBoundingBox();
        }

        public override IEnumerable<IDrawingElement> GetRelatedElements()
        {
            // Returns an empty array rather than null, so callers can enumerate it directly.
            return new IDrawingElement[0];
        }
    }
}
