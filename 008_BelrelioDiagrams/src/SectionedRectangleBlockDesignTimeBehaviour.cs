/*
 * Allows a section to be deleted only while the block has more than two, so at least two sections
 * always remain.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[DesignTimeBehaviour(typeof(SectionedRectangleBlock))]
public class SectionedRectangleBlockDesignTimeBehaviour : DesignTimeBehaviour<SectionedRectangleBlock>
{
	public override bool CanChildBeDeleted(SectionedRectangleBlock element)
	{
		return element.Elements.Count > 2;
	}
}
