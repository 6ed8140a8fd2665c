/*
 * Offers org chart smart tags on an image group: automatic layout and layout reset starting from
 * the group's main element, then one expand toggle, then the inherited tags. The toggle is chosen
 * when the list is built, so it reflects the expanded state at that moment. All three commands act
 * on the main element, not on the group.
 */
using System.Collections.Generic;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Provides smart tags for OrgChartImageGroup.
    /// </summary>
    [SmartTagsProvider(typeof(OrgChartImageGroup))]
    public class OrgChartImageGroupSmartTagsProvider : SmartTagsProvider<OrgChartImageGroup>
    {
        INode GetMainElement(OrgChartImageGroup element)
        {
            return element.MainElement as INode;
        }

        public override void GetSmartTags(OrgChartImageGroup element, IList<SmartTagItem> items)
        {
            items.Add(new SmartTagCommandItem(Localize("Autolayout"), "", () =>
            {
                OrgChartLayoutEngine.Instance.Layout(Container, GetMainElement(element), null);
            }));

            items.Add(new SmartTagCommandItem(Localize("LayoutReset", "Layout reset"), "", () =>
            {
                OrgChartLayoutEngine.Instance.LayoutReset(Container, GetMainElement(element));
            }));

            // The expanded check is made on the group, while the change targets the main element.
            // An expanded group offers Hide subordinates, otherwise Show subordinates.
            items.Add(OrgChartHelper.IsExpanded(Container, element) ? 
                new SmartTagCommandItem(Localize("HideSubordinates", "Hide subordinates"), "", () =>
                {
                    OrgChartExpandManager.ChangeExpand(Container, GetMainElement(element), false);
                }) :
                new SmartTagCommandItem(Localize("ShowSubordinates", "Show subordinates"), "", () =>
                {
                    OrgChartExpandManager.ChangeExpand(Container, GetMainElement(element), true);
                })
            );

            base.GetSmartTags(element, items);
        }
    }
}
