/*
 * On drop, a CompositeBlock grows fivefold and is centred on the drop point using the enlarged
 * size. Each child part gets font size 10, and fixed-size parts are scaled fivefold too.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	/// <summary>Инициализатор для <see cref="CompositeBlock"/> </summary>
	[Initializer(typeof(CompositeBlock))]
	public class CompositeBlockInitializer : Initializer<CompositeBlock>
	{
		/// <inheritdoc/>
		public override void Drop(CompositeBlock element, Vector2D point)
		{
			element.Size *= 5;
			element.Location = point - element.Size / 2;

			foreach (CompositeBlockPartBase child in element.Elements)
			{
				child.FontSize = 10;
				FixedSizeCompositeBlockPart fixedPart = child as FixedSizeCompositeBlockPart;
				if(fixedPart != null)
				{
					fixedPart.Size *= 5;
				}
			}
		}
	}
}
