/*
 * Fills the EPC category of the shared "FlowCharts" toolbox group with seventeen preconfigured EPC
 * elements. The overrides supply the group and category names and captions, the localization
 * section and a default style name. CreateElements builds each element with an explicit style name
 * and size and passes it to AddItem with its caption.
 */
using System.Windows;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Represents a toolbox builder for EPC diagram items.
	/// </summary>
	public class EpcToolboxBuilder : ToolboxBuilderBase
	{
		protected override string GetGroupCaption()
		{
			// The group name and caption match the ones FlowChartToolboxBuilder and
			// SwimlaneToolboxBuilder return; this builder is told apart by its "Epc" category.
			return Localize("FlowCharts", "Flow charts");
		}

		protected override string GetGroupName()
		{
			return "FlowCharts";
		}

		protected override string GetCategoryCaption()
		{
			return Localize("EpcDiagram", "EPC diagram");
		}

		protected override string GetCategoryName()
		{
			return "Epc";
		}

		public override int Priority
		{
			get
			{
				// 5003 sits above the 5000 of the flow chart builder and the 5001 of the swimlane
				// builder in the same group.
				return 5003;
			}
		}

		protected override string GetLocalizeSectionName()
		{
			return "Belrelio.Diagrams.FlowCharts.Epc";
		}

		protected override string GetDefaultStyleName()
		{
			return "Node";
		}

		protected override void CreateElements()
		{
			// Rectangular shapes get 48 by 32, while the 32 by 32 rhombus size is used only by the
			// four logic connectors XOR, OR, AND and Joint.
			var sizeRectangle = new Vector2D(48, 32);
			var sizeRhom = new Vector2D(32, 32);

			// Style names go in groups: Node 1 for the event and the information box, Node 2 for
			// the function and the process path, Node 3 for the four connectors, and Node 4 to
			// Node 6 for three items each.
			AddItem(Localize("Event"), new EpcEvent()	{ StyleName = "Node 1", Size = sizeRectangle });
			AddItem(Localize("InformationBox", "Information box"), new EpcInformationBox()	{ StyleName = "Node 1", Size = sizeRectangle });
			AddItem(Localize("Function"), new EpcFunction() { StyleName = "Node 2", Size = sizeRectangle});
			AddItem(Localize("ProcessPath", "Process path"), new EpcProcessPath()	{ StyleName = "Node 2", Size = sizeRectangle });
			AddItem(Localize("XOR"), new EpcXor() { StyleName = "Node 3", Size = sizeRhom });
			AddItem(Localize("OR"), new EpcOr()	{ StyleName = "Node 3", Size = sizeRhom });
			AddItem(Localize("AND"), new EpcAnd()	{ StyleName = "Node 3", Size = sizeRhom });
			AddItem(Localize("Joint"), new EpcJoint()	{ StyleName = "Node 3", Size = sizeRhom });
			AddItem(Localize("OrganizationalUnit", "Organizational unit"), new EpcOrganizationalUnit()	{ StyleName = "Node 4", Size = sizeRectangle });
			AddItem(Localize("MainProcess", "Main process"), new EpcMainProcess()	{ StyleName = "Node 4", Size = sizeRectangle });
			AddItem(Localize("Component"), new EpcComponent()	{ StyleName = "Node 4", Size = sizeRectangle });
			AddItem(Localize("InformationalOrMaterial", "Informational or material"), new EpcInformationalOrMaterial()	{ StyleName = "Node 5", Size = sizeRectangle });
			AddItem(Localize("InformationBox2", "Information box 2"), new EpcInformationBox2()	{ StyleName = "Node 5", Size = sizeRectangle });
			AddItem(Localize("EnterpriseArea", "Enterprise area"), new EpcEnterpriseArea()	{ StyleName = "Node 5", Size = sizeRectangle });
			AddItem(Localize("ProcessGroup", "Process group"), new EpcProcessGroup()	{ StyleName = "Node 6", Size = sizeRectangle });
			AddItem(Localize("Document"), new EpcDocument()	{ StyleName = "Node 6", Size = sizeRectangle });
			AddItem(Localize("Database"), new EpcDatabase()	{ StyleName = "Node 6", Size = sizeRectangle });
		}
	}
}
