/*
 * Allows a section to be deleted only while the block holds more than two, so deletion stops at
 * two.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[DesignTimeBehaviour(typeof(SectionedRectangleBlock))]
public class SectionedRectangleBlockDesignTimeBehaviour : DesignTimeBehaviour<SectionedRectangleBlock>
{
    public override bool CanChildBeDeleted(SectionedRectangleBlock element) => element.Elements.Count > 2;
}
