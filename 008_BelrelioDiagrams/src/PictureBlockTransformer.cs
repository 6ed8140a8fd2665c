/*
 * Flips a picture block through FlipUtilities.FlipRotatedShape using two callbacks. One callback
 * rotates the element about its bounding-box centre, converting the angle to radians. The other
 * callback mirrors the image pixels.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[Transformer(typeof(PictureBlock))]
public class PictureBlockTransformer : RectangleElementTransformer<PictureBlock>
{
	public override void Flip(Direction direction)
	{
		FlipUtilities.FlipRotatedShape(direction, base.Element.Rotation, delegate(double a)
		{
			Rotate(base.Element.GetBoundingBox().Center, GeometryUtilities.ConvertToRadians(a));
		}, delegate(Direction d)
		{
			// Any direction other than Horizontal mirrors along Y.
			if (d == Direction.Horizontal)
			{
				PictureBlockTransformUtilities.FlipX(base.Element, base.Container);
			}
			else
			{
				PictureBlockTransformUtilities.FlipY(base.Element, base.Container);
			}
		});
	}
}
