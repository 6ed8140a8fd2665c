/*
 * Maps a CompositeBlock to and from logical bounds made of location, size and rotation. An affine
 * transform is applied by reading the bounds, transforming them and writing them back.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	/// <summary>Трансформер для <see cref="CompositeBlock"/> </summary>
	[Transformer(typeof(CompositeBlock))]
	public class CompositeBlockTransformer : Transformer<CompositeBlock>
	{
		/// <inheritdoc/>
		public override LogicalBounds GetLogicalBounds()
		{
			return new LogicalBounds(Element.Location, Element.Size, Element.Rotation);
		}

		/// <inheritdoc/>
		public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
		{
			// Bounds pass through GetPositiveLogicalBounds before being copied onto the element.
			newLogicalBounds = newLogicalBounds.GetPositiveLogicalBounds();
			Element.Location = newLogicalBounds.Location;
			Element.Size = newLogicalBounds.Size;
			Element.Rotation = newLogicalBounds.Rotation;
		}

		/// <inheritdoc/>
		public override void ApplyAffineTransform(AffineTransform transform)
		{
			SetLogicalBounds(GetLogicalBounds().ApplyAffineTransform(transform));
		}
	}
}
