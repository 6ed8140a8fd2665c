/*
 * Puts an Add element command before the base smart tags. Each click appends a new section part
 * with the Node style.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams;

[SmartTagsProvider(typeof(SectionedRectangleBlock))]
public class SectionedRectangleBlockSmartTagsProvider : SmartTagsProvider<SectionedRectangleBlock>
{
    public override void GetSmartTags(SectionedRectangleBlock element, IList<SmartTagItem> items)
    {
        items.Add(new SmartTagCommandItem(Localize("AddElement", "Add element"), "\uE109", () => element.Elements.Add(new SectionedRectangleBlockPart { StyleName = "Node" })));
        base.GetSmartTags(element, items);
    }
}
