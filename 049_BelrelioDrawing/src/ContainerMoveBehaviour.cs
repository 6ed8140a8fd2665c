/*
 * Moves, rotates and affinely transforms a container element. Each call acts first on its
 * IContainerTransformer, then, through RelatedTransformHelper, on the children and related
 * elements. The container and all its children are passed as the ignore list for that helper.
 * StartTransform and EndTransform run the base step before the transformer's own.
 */
using Belrelio;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Base implementation of IMoveBehaviour for IContainers
    /// </summary>
    public class ContainerMoveBehaviour<T> : DefaultMoveBehaviour<T> where T : class, IDrawingElement
    {
        protected IContainerTransformer Transformer
        {
            get
            {
                // Resolved again on every access, not cached. It is null when the resolved
                // ITransformer is not an IContainerTransformer.
                return Container.Resolve<ITransformer>(Element) as IContainerTransformer;
            }
        }

        /// <summary>
        /// A lazy sequence: the container first, then its children. It is evaluated afresh,
        /// re-resolving Transformer, each time it is enumerated.
        /// </summary>
        private IEnumerable<IDrawingElement> GetRelatedIgnoreList()
        {
            yield return Element;
            foreach (var element in Transformer.GetChildren())
            {
                yield return element;
            }
        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {
            Transformer.ApplyAffineTransform(transform);
            RelatedTransformHelper.ApplyAffineTransform(Container, transform, Transformer.GetChildren(), GetRelatedIgnoreList());
        }

        public override void Move(Vector2D delta)
        {
            Transformer.Move(delta);
            RelatedTransformHelper.Move(Container, delta, Transformer.GetChildren(), GetRelatedIgnoreList());
        }


        public override void Rotate(Vector2D pivot, double angle)
        {
            Transformer.Rotate(pivot, angle);
            RelatedTransformHelper.Rotate(Container, pivot, angle, Transformer.GetChildren(), GetRelatedIgnoreList());
        }


        public override void StartTransform()
        {
            base.StartTransform();
            // Logical bounds are recalculated after the base start and before the transformer's
            // own StartTransform.
            Transformer.RecalcLogicalBounds();
            Transformer.StartTransform();
        }

        public override void EndTransform()
        {
            base.EndTransform();
            Transformer.EndTransform();
        }

        public override IEnumerable<IDrawingElement> GetRelatedElements()
        {
            foreach (var element in Transformer.GetChildren())
            {
                // Related elements come from each child's own IMoveBehaviour. The container's own
                // related elements are not added, and duplicates across children are not removed.
                foreach (var related in Container.Resolve<IMoveBehaviour>(element).GetRelatedElements())
                {
                    yield return related;
                }
            }
        }
    }
}
