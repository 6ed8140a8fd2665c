/*
 * Flips a complex block by handing its rotation to FlipUtilities. One callback rotates the block
 * about its bounding-box centre, converting degrees to radians. The other passes the child
 * elements to FlipCollection.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents the transformer for the complex block.
    /// </summary>
    [Transformer(typeof(ComplexBlock))]
    public class ComplexBlockTransformer : RectangleElementTransformer<ComplexBlock>
    {
        /// <inheritdoc/>
        public override void Flip(Direction direction)
        {
            FlipUtilities.FlipRotatedShape(direction,
              Element.Rotation,
              a => Rotate(Element.GetBoundingBox().Center, GeometryUtilities.ConvertToRadians(a)),
              d => FlipUtilities.FlipCollection(Element.Elements, Container, d));
        }
    }
}
