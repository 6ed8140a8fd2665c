/*
 * Builds the Org Charts toolbox group with a single Nodes category that holds four OrgChartNode
 * entries, one for each level from 1 to 4.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.DesignTime.ToolBoxBuilders
{
    public class OrgChartToolboxBuilder : ToolboxBuilderBase
    {
        protected override string GetGroupCaption() => LocalizeGroup("OrgCharts", "Org Charts");
        protected override string GetGroupName() => "OrgChart";
        protected override string GetCategoryCaption() => Localize("Nodes", "Nodes");
        protected override string GetCategoryName() => "Nodes";
        public override int Priority => 5005;
        protected override string GetLocalizeSectionName() => "Belrelio.Diagrams.FlowCharts.OrgCharts";

        protected override void CreateElements()
        {
            // All four nodes share this 48 by 32 size. They differ only in their level label,
            // which is used unlocalized as the style name and, through Localize, as both the
            // caption and the initial text.
            Vector2D boxSize = new Vector2D(48, 32);
            AddItem(Localize("Level 1"), new OrgChartNode() { StyleName = "Level 1", Size = boxSize, Text = Localize("Level 1") });
            AddItem(Localize("Level 2"), new OrgChartNode() { StyleName = "Level 2", Size = boxSize, Text = Localize("Level 2") });
            AddItem(Localize("Level 3"), new OrgChartNode() { StyleName = "Level 3", Size = boxSize, Text = Localize("Level 3") });
            AddItem(Localize("Level 4"), new OrgChartNode() { StyleName = "Level 4", Size = boxSize, Text = Localize("Level 4") });
        }
    }
}
