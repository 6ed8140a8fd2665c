/*
 * Transformer for rectangle elements, whose Location, Size and Rotation map straight onto
 * LogicalBounds.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public class RectangleElementTransformer<T> : Transformer<T>
        where T : class, IDrawingElement, IRectangleElement, ISupportRotation
    {
        public override LogicalBounds GetLogicalBounds()
        {
            return new LogicalBounds(Element.Location, Element.Size, Element.Rotation);
        }

        public override void Move(Vector2D delta)
        {
            // Shifts Location directly instead of taking the affine path the base Move uses, so
            // size and rotation are untouched.
            Element.Location += delta;
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            // The bounds are normalized through GetPositiveLogicalBounds before all three fields
            // are stored.
            newLogicalBounds = newLogicalBounds.GetPositiveLogicalBounds();

            Element.Location = newLogicalBounds.Location;
            Element.Size = newLogicalBounds.Size;
            Element.Rotation = newLogicalBounds.Rotation;
        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {
            // The whole box is transformed and all three fields are written back, so a rotation
            // can change Rotation as well as Location.
            LogicalBounds bounds = GetLogicalBounds().ApplyAffineTransform(transform);

            Element.Location = bounds.Location;
            Element.Size = bounds.Size;
            Element.Rotation = bounds.Rotation;
        }
    }
}
