/*
 * Adds four org chart node templates to a "Nodes" category under the "OrgChart" group with
 * priority 5005. Each node gets the same 48 by 32 size, uses the plain level label as its style
 * name, and takes the localized label as both its toolbox caption and its text.
 */
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.DesignTime.ToolBoxBuilders
{
	public class OrgChartToolboxBuilder : ToolboxBuilderBase
	{
		protected override string GetGroupCaption()
		{
			return LocalizeGroup("OrgCharts", "Org Charts");
		}
		protected override string GetGroupName()
		{
			return "OrgChart";
		}
		protected override string GetCategoryCaption()
		{
			return Localize("Nodes", "Nodes");
		}
		protected override string GetCategoryName()
		{
			return "Nodes";
		}

		public override int Priority { get { return 5005; } }

		protected override string GetLocalizeSectionName()
		{
			return "Belrelio.Diagrams.FlowCharts.OrgCharts";
		}

		protected override void CreateElements()
		{
			// A single size value is assigned to all four nodes.
			Vector2D size = new Vector2D(48, 32);
			
			// Localize runs twice per node, once for the caption and once for the node text, so
			// both show the same localized label.
			string text1 = Localize("Level 1");
			var node1 = new OrgChartNode()
			{
				StyleName = "Level 1",
				Size = size,
				Text = Localize("Level 1")
			};
			AddItem(text1, node1);

			string text2 = Localize("Level 2");
			var node2 = new OrgChartNode()
			{
				StyleName = "Level 2",
				Size = size,
				Text = Localize("Level 2")
			};
			AddItem(text2, node2);

			string text3 = Localize("Level 3");
			var node3 = new OrgChartNode()
			{
				StyleName = "Level 3",
				Size = size,
				Text = Localize("Level 3")
			};
			AddItem(text3, node3);
			
			string text4 = Localize("Level 4");
			var node4 = new OrgChartNode()
			{
				StyleName = "Level 4",
				Size = size,
				Text = Localize("Level 4")
			};
			AddItem(text4, node4);
		}
	}
}
