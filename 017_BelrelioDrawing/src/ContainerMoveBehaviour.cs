/*
 * Moves, rotates and affinely transforms a container element together with its children. The
 * container's transformer is resolved from the dispatch container on every access, so nothing is
 * cached between calls. Each geometric call first goes to that transformer and then to
 * RelatedTransformHelper, passing the children plus the container and its children as the ignore
 * list. StartTransform and EndTransform spread to each child's own move behaviour, in mirrored
 * order.
 */
using Belrelio.Dispatch;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Move behaiouv for <see cref="IContainerTransformer"/>.
    /// </summary>
    /// <typeparam name="T">Transformer type.</typeparam>
    public class ContainerMoveBehaviour<T> : DefaultMoveBehaviour<T>
        where T : class, IDrawingElement
    {


        /// <summary>
        /// Resolved transformer.
        /// </summary>
        protected IContainerTransformer Transformer => Container.Resolve<ITransformer>(Element) as IContainerTransformer;

        /// <summary>
        /// Returns ignored elements.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<IDrawingElement> GetRelatedIgnoreList()
        {
            // The container itself comes first in the ignore list, followed by each child.
            // GetChildren is called again on every enumeration.
            yield return Element;
            foreach (var child in Transformer.GetChildren())
                yield return child;
        }

        /// <inheritdoc/>
        public override void ApplyAffineTransform(AffineTransform transform)
        {
            // The transformer is updated before the related elements, so the helper sees the
            // container already moved.
            Transformer.ApplyAffineTransform(transform);
            RelatedTransformHelper.ApplyAffineTransform(Container, transform, Transformer.GetChildren(), GetRelatedIgnoreList());
        }

        /// <inheritdoc/>
        public override void Move(Vector2D delta)
        {
            Transformer.Move(delta);
            RelatedTransformHelper.Move(Container, delta, Transformer.GetChildren(), GetRelatedIgnoreList());
        }

        /// <inheritdoc/>
        public override void Rotate(Vector2D pivot, double angle)
        {
            Transformer.Rotate(pivot, angle);
            RelatedTransformHelper.Rotate(Container, pivot, angle, Transformer.GetChildren(), GetRelatedIgnoreList());
        }

        /// <inheritdoc/>
        public override void StartTransform()
        {
            // Logical bounds are recalculated before Transformer.StartTransform. A
            // ContainerTransformer stops recalculating once it is in an operation and has
            // recalculated, so reversing these two calls would keep stale starting bounds.
            base.StartTransform();
            Transformer.RecalcLogicalBounds();
            Transformer.StartTransform();
            // Each child gets its own start call, so nested containers also take their start
            // snapshot.
            foreach (var child in Transformer.GetChildren())
                Container.Resolve<IMoveBehaviour>(child).StartTransform();
        }

        /// <inheritdoc/>
        public override void EndTransform()
        {
            // Children end first, then this behaviour, and the transformer's in-operation flag is
            // cleared last, mirroring StartTransform.
            foreach (var child in Transformer.GetChildren())
                Container.Resolve<IMoveBehaviour>(child).EndTransform();
            base.EndTransform();
            Transformer.EndTransform();
        }

        /// <inheritdoc/>
        public override IEnumerable<IDrawingElement> GetRelatedElements()
        {
            yield return Element;
            // Recursing through each child's behaviour flattens nested containers. For example, a
            // child container with two children yields that child and then its two children.
            foreach (var child in Transformer.GetChildren())
                foreach (var related in Container.Resolve<IMoveBehaviour>(child).GetRelatedElements())
                    yield return related;
        }
    }
}
