/*
 * Adds an "Add element" smart tag to a ChevronGroup. Running it appends a part from CreateNewPart
 * whose style continues the "Node N" numbering of the last part, and the base provider's tags
 * follow.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[SmartTagsProvider(typeof(ChevronGroup))]
    public class ChevronGroupSmartTagsProvider : SmartTagsProvider<ChevronGroup>
    {
		public override void GetSmartTags(ChevronGroup element, IList<SmartTagItem> items)
        {
			items.Add(new SmartTagCommandItem(Localize("AddElement", "Add element"), "", () =>
            {				
				// This fallback is kept when there are no parts, or when the last style is not
				// "Node " followed by an integer.
				var style = "Node";
				if (element.Elements.Count > 0)
				{
					var lastPart = element.Elements[element.Elements.Count - 1];
					int n;
					if(lastPart.StyleName.StartsWith("Node ") && int.TryParse(lastPart.StyleName.Substring(5), out n))
					{
						// Cycles through 1 to 8: "Node 3" gives "Node 4", and "Node 8" wraps to
						// "Node 1".
						n = (n%8) + 1;
						style = "Node " + n;
					}
				}

				var part = element.CreateNewPart();					
				part.StyleName = style;
				element.Elements.Add(part);
            }));

			base.GetSmartTags(element, items);
        }
    }
}
