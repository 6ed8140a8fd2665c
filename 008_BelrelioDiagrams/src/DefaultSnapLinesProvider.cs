/*
 * Supplies snap lines for an element by passing its current bounding box to
 * SnapLine.GetStandartSnapLines each time they are requested, so they follow the element's latest
 * bounds.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Provides <see cref="SnapLine"/>s for <see cref="Element"/>.
    /// </summary>
    [SnapLinesProvider(typeof(Element))]
    public class DefaultSnapLinesProvider : SnapLinesProvider<Element>
    {
        public override IEnumerable<SnapLine> GetSnapLines()
        {
            return SnapLine.GetStandartSnapLines(this.Element.GetBoundingBox());
        }
    }
}
