/*
 * Adds an "Add element" command ahead of the base smart tags. Each click appends a new part styled
 * "Node" to the end of the block's Elements.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[SmartTagsProvider(typeof(SectionedRectangleBlock))]
public class SectionedRectangleBlockSmartTagsProvider : SmartTagsProvider<SectionedRectangleBlock>
{
	public override void GetSmartTags(SectionedRectangleBlock element, IList<SmartTagItem> items)
	{
		items.Add(new SmartTagCommandItem(Localize("AddElement", "Add element"), "\uE109", delegate
		{
			SectionedRectangleBlockPart sectionedRectangleBlockPart = new SectionedRectangleBlockPart();
			sectionedRectangleBlockPart.StyleName = "Node";
			element.Elements.Add(sectionedRectangleBlockPart);
		}));
		base.GetSmartTags(element, items);
	}
}
