/*
 * Adapts a circuit element to generic geometric transforms. Its bounds come from the element, and
 * setting bounds only recentres it. An affine transform is applied by moving two points and
 * reading the new rotation from them, and a flip combines a rotation with toggling FlipElement.
 */
using Belrelio.Drawing;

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
			// Only the centre of the new bounds is used, so resizing the bounds moves the element
			// without changing its size.
			Element.Position = newLogicalBounds.GetCenter();
		}

		public override void ApplyAffineTransform(AffineTransform transform)
		{
			// A second point 10 units away in the current rotation direction is transformed
			// together with the position. The angle between the two transformed points becomes the
			// new rotation, so rotations and mirrors inside the transform are carried over to the
			// element.
			var secondPoint = Element.Position + Vector2D.FromPolar(10, GeometryUtilities.ConvertToRadians(Element.Rotation));
			Element.Position = transform.Apply(Element.Position);
			secondPoint = transform.Apply(secondPoint);
			Element.Rotation = GeometryUtilities.ConvertToDegrees((secondPoint - Element.Position).Angle);
		}

		public override void Flip(Direction direction)
		{
			// Rotations requested by FlipUtilities are applied about the bounding box centre. Only
			// a vertical direction toggles FlipElement; other directions leave it unchanged.
			FlipUtilities.FlipRotatedShape(direction, Element.Rotation,
				a => Rotate(Element.GetBoundingBox().Center, GeometryUtilities.ConvertToRadians(a)),
				d => { if (d == Direction.Vertical) Element.FlipElement = !Element.FlipElement; }
				);
		}
	}
}
