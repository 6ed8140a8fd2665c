/*
 * Transforms a path shape block by appending matrices to its Transform rather than moving its
 * points, while bounds are read and written through the element itself.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	[Transformer(typeof(PathShapeBlock))]
	public class PathShapeBlockTransformer : Transformer<PathShapeBlock>
	{
		public override void ApplyAffineTransform(AffineTransform transform)
		{
			Element.Transform = Element.Transform * transform;
		}

		public override LogicalBounds GetLogicalBounds()
		{
			return Element.GetLogicalBounds();
		}

		public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
		{
			Element.SetLogicalBounds(newLogicalBounds);
		}

		public override void Move(Vector2D delta)
		{
			Element.Transform = Element.Transform * AffineTransform.CreateTranslateTransform(delta);
		}

		public override void Rotate(Vector2D pivot, double angle)
		{
			Element.Transform = Element.Transform * AffineTransform.CreateRotateTransform(pivot, angle);
			// Rotation tracks the applied angle in degrees, so the block's reported rotation
			// follows the matrix.
			Element.Rotation += GeometryUtilities.ConvertToDegrees(angle);
		}

		public override void Flip(Direction direction)
		{
			var center = Element.GetBoundingBox().Center;
			// The flip is about the bounding-box centre: translate the centre to the origin, scale
			// by Vector2D(direction, -1, 1), then translate back.
			var matrix = AffineTransform.CreateTranslateTransform(-center) * AffineTransform.CreateScaleTransform(new Vector2D(direction, -1, 1)) *
						 AffineTransform.CreateTranslateTransform(center);

			Element.Transform = Element.Transform * matrix;
		}
	}
}
