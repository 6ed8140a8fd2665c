/*
 * Supplies the standard snap lines for an Element, computed from its current bounding box.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams;

[SnapLinesProvider(typeof(Element))]
public class DefaultSnapLinesProvider : SnapLinesProvider<Element>
{
    public override IEnumerable<SnapLine> GetSnapLines()
    {
        return SnapLine.GetStandartSnapLines(Element.GetBoundingBox());
    }
}
