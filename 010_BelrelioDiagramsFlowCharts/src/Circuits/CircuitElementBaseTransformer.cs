/*
 * Adapts generic geometric operations to circuit elements, which are placed by a center position
 * and a rotation in degrees rather than by free bounds. Affine transforms are mapped back onto
 * that position and angle, and flips become a rotation plus a toggle of the element's flip flag.
 */
using Belrelio.Diagrams.FlowCharts.Circuits;
using Belrelio.Drawing;
using System.Linq.Expressions;
namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [Transformer(typeof(CircuitElementBase))]
    public class CircuitElementBaseTransformer : Transformer<CircuitElementBase>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            return Element.GetLogicalBounds();
        }
        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            // Only the center of the new bounds is applied, so resizing through bounds moves the
            // element without changing its size.
            Element.Position = newLogicalBounds.GetCenter();
        }
        public override void ApplyAffineTransform(AffineTransform transform)
        {
            // A second point 10 units out along the current rotation is transformed together with
            // Position, and the direction between the two transformed points becomes the new
            // rotation. For example, rotation 0 under a transform that rotates by 90 degrees gives
            // a rotation of 90.
            var second = Element.Position + Vector2D.FromPolar(10d, GeometryUtilities.ConvertToRadians(Element.Rotation));
            Element.Position = transform.Apply(Element.Position);
            second = transform.Apply(second);
            Element.Rotation = GeometryUtilities.ConvertToDegrees((second - Element.Position).Angle);
        }
        public override void Flip(Direction direction)
        {
            // The flip helper's rotation angles are converted to radians and applied about the
            // bounding-box center. Only a horizontal flip toggles FlipElement; other directions
            // leave it unchanged.
            FlipUtilities.FlipRotatedShape(direction, Element.Rotation, a => Rotate(Element.GetBoundingBox().Center, GeometryUtilities.ConvertToRadians(a)), d =>
            {                
                if (d == Direction.Horizontal)
                    Element.FlipElement = !Element.FlipElement;
            });
        }
    }
}
