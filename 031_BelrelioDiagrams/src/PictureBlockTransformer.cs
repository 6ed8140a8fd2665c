/*
 * Flips a rotated picture block by letting FlipUtilities combine rotations about the bounding-box
 * centre with a flip of the image's pixels.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[Transformer(typeof(PictureBlock))]
public class PictureBlockTransformer : RectangleElementTransformer<PictureBlock>
{
    public override void Flip(Direction direction)
    {
        FlipUtilities.FlipRotatedShape(direction, Element.Rotation, a => Rotate(Element.GetBoundingBox().Center, GeometryUtilities.ConvertToRadians(a)), d =>
        {
            // Horizontal maps to FlipX, and every other direction goes to FlipY.
            if (d == Direction.Horizontal)
                PictureBlockTransformUtilities.FlipX(Element, Container);
            else
                PictureBlockTransformUtilities.FlipY(Element, Container);
        });
    }
}
