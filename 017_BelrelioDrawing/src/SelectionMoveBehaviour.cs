/*
 * Drives how a selection of drawing elements moves, rotates, resizes and snaps. When exactly one
 * element is selected, every operation goes straight to that element's own move behaviour, so the
 * element keeps its own rules and overlay. Two or more elements use the container path, which
 * transforms the selection as a group through SelectionTransformer. An empty selection also takes
 * the container path, because the single check is false and FirstElement is never touched. The
 * same choice must be made in StartTransform and EndTransform, so that a begun transform is ended
 * by the same behaviour.
 */
using System.Linq;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Move behaviour implementation for <see cref="SelectionElement"/>.
    /// </summary>
    [MoveBehaviour(typeof(SelectionElement))]
    public class SelectionMoveBehaviour : ContainerMoveBehaviour<SelectionElement>
    {
        /// <summary>
        /// Indicates whether selection contains only one <see cref="IDrawingElement"/>.
        /// </summary>
        private bool IsSingleElement => Element.Elements.Count == 1;

        /// <summary>
        /// The first <see cref="IDrawingElement"/> in selection.
        /// </summary>
        /// <remarks>
        /// If <see cref="IsSingleElement"/> returns true - is a single element in selection.
        /// </remarks>
        private IDrawingElement FirstElement => Element.Elements.First();

        /// <summary>
        /// <see cref="IMoveBehaviour"/> implementation for <see cref="FirstElement"/>.
        /// </summary>
        private IMoveBehaviour FirstElementMoveBehaviour => Container.Resolve<IMoveBehaviour>(FirstElement);

        /// <inheritdoc />
        public override void ApplyAffineTransform(AffineTransform transform)
        {
            // FirstElement is only read when the count is exactly one, which keeps First() from
            // throwing on an empty selection.
            if (IsSingleElement)
                FirstElementMoveBehaviour.ApplyAffineTransform(transform);
            else
                base.ApplyAffineTransform(transform);
        }

        /// <inheritdoc />
        public override void Move(Vector2D delta)
        {
            if (IsSingleElement)
                FirstElementMoveBehaviour.Move(delta);
            else
                base.Move(delta);
        }

        /// <inheritdoc />
        public override void Rotate(Vector2D pivot, double angle)
        {
            if (IsSingleElement)
                FirstElementMoveBehaviour.Rotate(pivot, angle);
            else
                base.Rotate(pivot, angle);
        }

        /// <inheritdoc />
        public override LogicalBounds GetLogicalBounds()
        {
            // For a single element, its bounds are returned directly rather than bounds rebuilt
            // around the selection.
            if (IsSingleElement)
                return FirstElementMoveBehaviour.GetLogicalBounds();
            return base.GetLogicalBounds();
        }

        /// <inheritdoc />
        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            if (IsSingleElement)
                FirstElementMoveBehaviour.SetLogicalBounds(newLogicalBounds);
            else
                base.SetLogicalBounds(newLogicalBounds);
        }

        /// <inheritdoc />
        public override void StartTransform()
        {
            // The start snapshot for one element is taken by that element's behaviour, so the
            // selection's transformer records nothing.
            if (IsSingleElement)
                FirstElementMoveBehaviour.StartTransform();
            else
                base.StartTransform();
        }

        /// <inheritdoc />
        public override void EndTransform()
        {
            if (IsSingleElement)
                FirstElementMoveBehaviour.EndTransform();
            else
                base.EndTransform();
        }

        /// <inheritdoc />
        public override Rectangle2D? GetSnapBoundingBox()
        {
            if (IsSingleElement)
                return FirstElementMoveBehaviour.GetSnapBoundingBox();
            // Each element's snap box is requested separately, and elements that return null are
            // left out.
            var snapBoxes = Element.Elements
                .Select(element => Container.Resolve<IMoveBehaviour>(element).GetSnapBoundingBox())
                .Where(bounds => bounds != null)
                .Select(bounds => bounds.Value)
                .ToList();
            // Null is returned when no element gives a snap box, which includes an empty
            // selection.
            Rectangle2D? result = null;
            // For example, boxes spanning x 0–10 and x 20–30 give one union spanning x 0–30.
            if (snapBoxes.Count > 0)
                result = Rectangle2D.UnionAll(snapBoxes);
            return result;
        }

        /// <inheritdoc />
        public override void DrawOverlay(IDrawingContext context)
        {
            // Multiple elements draw the container's overlay instead of any one element's.
            if (IsSingleElement)
                FirstElementMoveBehaviour.DrawOverlay(context);
            else
                base.DrawOverlay(context);
        }
    }
}
