/*
 * Puts an "Add element" smart-tag command before the base provider's items; running it appends a
 * new ArrowCyclePart to the cycle's Elements.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Design;

namespace Belrelio.Diagrams.FlowCharts
{
    [SmartTagsProvider(typeof(ArrowCycle))]
    public class ArrowCycleSmartTagsProvider:SmartTagsProvider<ArrowCycle>
    {
        public override void GetSmartTags(ArrowCycle element, IList<SmartTagItem> items)
        {
            items.Add(new SmartTagCommandItem(
                    this.Localize("AddElement", "Add element"),
                    "\uE109",
                    delegate
                        {
                            var elements = element.Elements;
                            // Every part added this way gets the fixed "Node" style, whatever the
                            // existing parts use.
                            ArrowCyclePart part = new ArrowCyclePart {StyleName = "Node"};
                            elements.Add(part);
                        }
                ));
            base.GetSmartTags(element, items);
        }
    }
}
