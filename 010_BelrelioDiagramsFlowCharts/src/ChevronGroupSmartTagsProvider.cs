/*
 * Adds an "Add element" smart-tag command to a ChevronGroup, ahead of the base items. The command
 * creates a part through CreateNewPart, derives its style from the last existing part and appends
 * it.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Design;

namespace Belrelio.Diagrams.FlowCharts
{
    [SmartTagsProvider(typeof(ChevronGroup))]
    public class ChevronGroupSmartTagsProvider:SmartTagsProvider<ChevronGroup>
    {
        public override void GetSmartTags(ChevronGroup element, IList<SmartTagItem> items)
        {
            items.Add(new SmartTagCommandItem(
                    this.Localize("AddElement", "Add element"),
                    "\uE109",
                    () =>
                        {
                            string styleName = "Node";
                            // An empty group, or a last style that is not "Node " followed by an
                            // integer, keeps the plain "Node" style.
                            if (element.Elements.Count > 0)
                            {
                                CompositeBlockPartBase p=element.Elements[element.Elements.Count - 1];
                                int d;
                                // Substring(5) skips the five-character "Node " prefix before
                                // parsing the number.
                                if (p.StyleName.StartsWith("Node ") && int.TryParse(p.StyleName.Substring(5), out d))
                                {
                                    // Numbered styles cycle through 1 to 8: "Node 3" is followed
                                    // by "Node 4", "Node 8" wraps to "Node 1", and "Node 0"
                                    // becomes "Node 1".
                                    d = (d%8)+1;
                                    styleName = "Node " + d;
                                }
                            }
                            ChevronGroupPart c = element.CreateNewPart();
                            c.StyleName = styleName;
                            element.Elements.Add(c);
                        }
                ));
            base.GetSmartTags(element, items);
        }
    }
}
