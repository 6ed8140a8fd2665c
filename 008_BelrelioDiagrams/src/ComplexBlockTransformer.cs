/*
 * Flips a complex block through FlipUtilities, which is given two callbacks: one rotates the block
 * about its bounding-box centre by an angle given in degrees, and the other flips its child
 * elements in the given direction.
 */
using Belrelio;
using Belrelio.Drawing;



namespace Belrelio.Diagrams
{
	[Transformer(typeof(ComplexBlock))]
	public class ComplexBlockTransformer : RectangleElementTransformer<ComplexBlock>
	{
		public override void Flip(Direction direction)
		{
			FlipUtilities.FlipRotatedShape(direction, Element.Rotation, a =>
			{
				Rotate(Element.GetBoundingBox().Center, GeometryUtilities.ConvertToRadians(a));
			}, d =>
			{
				 FlipUtilities.FlipCollection(Element.Elements, Container, d);
			});
		}
	}
}
