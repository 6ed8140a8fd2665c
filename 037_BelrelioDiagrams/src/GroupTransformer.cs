/*
 * Transforms a Group through its container base class, with the group's Elements as the children.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	[Transformer(typeof(Group))]
	public class GroupTransformer : ContainerTransformer<Group>
	{
		public override IEnumerable<IDrawingElement> GetChildren()
		{
			return Element.Elements;
		}
	}
}
