/*
 * Fills the Main Shapes category of the flow charts group with four shapes: terminator, process,
 * document and decision. All four are also in FlowChartToolboxBuilder's list, but they are added
 * here in a different order. This builder shares that one's group name and localization section,
 * so both pass the same keys, such as Process, under one section name.
 */
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;
using System.Diagnostics;

namespace Belrelio.Diagrams.FlowCharts
{
    public class MostUsedFlowChartToolboxBuilder : ToolboxBuilderBase
    {

        protected override string GetGroupCaption()
        {
            return LocalizeGroup(GetGroupName(), "Flow charts");
        }

        protected override string GetGroupName()
        {
            return "FlowCharts";
        }

        protected override string GetCategoryName()
        {
            return "Main Shapes";
        }

        protected override string GetCategoryCaption()
        {
            return Localize("MainShapes", "Main Shapes");
        }

        /// <summary>
        /// 5000 is the lowest priority value among these builders.
        /// </summary>
        public override int Priority
        { get { return 5000; } }

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.FlowCharts";
        }

        protected override string GetDefaultStyleName()
        {
            return "Node";
        }

        protected override void CreateElements()
        {
            AddItem(Localize("Terminator"), new FlowChartTerminator());

            AddItem(Localize("Process"), new FlowChartProcess());

            AddItem(Localize("Document"), new FlowChartDocument());

            AddItem(Localize("Decision"), new FlowChartDecision());
            
        }
    }
}
