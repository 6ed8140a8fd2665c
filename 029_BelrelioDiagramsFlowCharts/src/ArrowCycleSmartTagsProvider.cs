/*
 * Adds an "Add element" smart tag to an ArrowCycle. Running its command appends a new
 * ArrowCyclePart styled "Node" to Elements, and the base provider's tags are added after it.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.FlowCharts
{
	[SmartTagsProvider(typeof(ArrowCycle))]
	public class ArrowCycleSmartTagsProvider : SmartTagsProvider<ArrowCycle>
	{
		public override void GetSmartTags(ArrowCycle element, IList<SmartTagItem> items)
		{
			items.Add(new SmartTagCommandItem(Localize("AddElement", "Add element"), "", () =>
            {
                var elements = element.Elements;
				var part = new ArrowCyclePart { StyleName = "Node" };                	
				elements.Add(part);
            }));

			base.GetSmartTags(element, items);
		}
	}
}
