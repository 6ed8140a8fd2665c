/*
 * Builds org chart smart tags: autolayout and layout reset for the node, then one expand toggle,
 * then the base tags.
 */
using System.Collections.Generic;

namespace Belrelio.Diagrams.FlowCharts
{
  using Belrelio.Drawing;
  using Belrelio.Diagrams;
  using Belrelio.Drawing.Connections;
  public class OrgChartElementSmartTagsProvider : SmartTagsProvider<Element>
  {
    public override void GetSmartTags(Element element, IList<SmartTagItem> items)
    {
      items.Add(new SmartTagCommandItem(Localize("Autolayout"), "", () => OrgChartLayoutEngine.Instance.Layout(Container, element as INode, null)));
      items.Add(new SmartTagCommandItem(Localize("LayoutReset", "Layout reset"), "", () => OrgChartLayoutEngine.Instance.LayoutReset(Container, element as INode)));
      // Only one toggle is offered: hide when the node is expanded, show otherwise. The state is
      // read when the menu is built, not when the command runs.
      if (OrgChartHelper.IsExpanded(Container, element))
      {
        items.Add(new SmartTagCommandItem(Localize("HideSubordinates", "Hide subordinates"), "", () => OrgChartExpandManager.ChangeExpand(Container, element as INode, false)));
      }
      else
      {
        items.Add(new SmartTagCommandItem(Localize("ShowSubordinates", "Show subordinates"), "", () => OrgChartExpandManager.ChangeExpand(Container, element as INode, true)));
      }
      base.GetSmartTags(element, items);
    }
  }
}
