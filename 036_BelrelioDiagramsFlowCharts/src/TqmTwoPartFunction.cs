/*
 * TQM composite block built by a factory that adds two parts, with Portion 1 and Portion 3, both
 * sharing one style name.
 */
using System;
using Belrelio.Diagrams;
using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Tqm.TwoPartFunction")]
	public class TqmTwoPartFunction : RectangleCompositeBlock
	{
		public static TqmTwoPartFunction BuildTqmTwoPartFunction(Vector2D size, String styleName)
		{
			TqmTwoPartFunction block = new TqmTwoPartFunction() { Size = size };
			block.Elements.Add(new TqmTwoPartFunctionPart() { Portion = 1, StyleName = styleName});
			block.Elements.Add(new TqmTwoPartFunctionPart() { Portion = 3, StyleName = styleName});
			// OnLayout runs before the block is returned, so the parts are laid out for the given
			// size.
			block.OnLayout();

			return block;
		}
	}
}
