/*
 * Adds an "Add element" command to the smart tags of an EllipseCycle. The command appends a new
 * part to the element.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Belrelio.Drawing.SmartTagsProvider(typeof(EllipseCycle))]
    public class EllipseCycleSmartTagsProvider : Belrelio.Drawing.SmartTagsProvider<EllipseCycle>
    {
        #region Overrides

        public override void GetSmartTags(EllipseCycle element, IList<SmartTagItem> items)
        {
            // The command is added before the base tags, so it comes first in the list. Each time
            // it runs, it appends one more EllipseCyclePart with StyleName "Node".
            items.Add(new SmartTagCommandItem(Localize("AddElement", "Add element"), "\uE109", () => 
            {
                element.Elements.Add(new EllipseCyclePart() { StyleName = "Node" });
            }));
            base.GetSmartTags(element, items);
        }

        #endregion
    }
}
