/*
 * Adds an "Add element" command to an ellipse cycle's smart tags, ahead of the base items.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [SmartTagsProvider(typeof(EllipseCycle))]
    public class EllipseCycleSmartTagsProvider : SmartTagsProvider<EllipseCycle>
    {
        public override void GetSmartTags(EllipseCycle element, IList<SmartTagItem> items)
        {
            // The lambda captures element and runs only when the command is chosen, appending a
            // new part styled "Node" to Elements.
            items.Add(new SmartTagCommandItem(this.Localize("AddElement", "Add element"), "\uE109", () => element.Elements.Add(new EllipseCyclePart { StyleName = "Node" })));
            base.GetSmartTags(element, items);
        }
    }
}
