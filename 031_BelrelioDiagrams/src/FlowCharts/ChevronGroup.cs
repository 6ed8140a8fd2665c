using System;
using System.Collections.Generic;
using System.Windows;
using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(ChevronGroup))]
    public class ChevronGroupAdornersProvider : AdornersProvider<ChevronGroup>
    {
    }

    [Initializer(typeof(ChevronGroup))]
    public class ChevronGroupInitializer : Initializer<ChevronGroup>
    {
        public override void Drop(ChevronGroup element, Vector2D point)
        {
            base.Drop(element, point);
            Vector2D size = element.Size;
            // On drop the length along the direction is the cross size times the part count, e.g.
            // height 50 and 4 parts give width 200.
            size[element.ChevronDirection] = element.Size[element.ChevronDirectionPer] * element.Elements.Count;
            element.Size = size;
        }
    }

    [SmartTagsProvider(typeof(ChevronGroup))]
    public class ChevronGroupSmartTagsProvider : SmartTagsProvider<ChevronGroup>
    {
        public override void GetSmartTags(ChevronGroup element, IList<SmartTagItem> items)
        {
            items.Add(new SmartTagCommandItem(Localize("AddElement", "Add element"),
                        "\uE109",
                        () =>
                        {
                            // Styles run "Node 1" to "Node 8" and wrap, e.g. after "Node 8" comes
                            // "Node 1"; any other last style gives "Node".
                            string styleName = "Node";
                            if (element.Elements.Count > 0)
                            {
                                var last = element.Elements[element.Elements.Count - 1];
                                int styleIndex;
                                if (last.StyleName.StartsWith("Node ") &&
                                        Int32.TryParse(last.StyleName.Substring("Node ".Length), out styleIndex))
                                {
                                    styleIndex = (styleIndex % 8) + 1;
                                    styleName = "Node " + styleIndex.ToString();
                                }
                            }
                            var node = (element as ChevronGroup).CreateNewPart();
                            node.StyleName = styleName;
                            element.Elements.Add(node);
                        }));
            base.GetSmartTags(element, items);
        }
    }


    [DesignTimeBehaviour(typeof(ChevronGroupPart))]
    public class ChevronGroupPartDesignTimeBehaviour : DesignTimeBehaviour<ChevronGroupPart>
    {
        public override bool CanBeDeleted(ChevronGroupPart element)
        {
            return true;
        }
    }
}
