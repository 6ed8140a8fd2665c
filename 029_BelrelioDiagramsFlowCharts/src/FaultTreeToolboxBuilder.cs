/*
 * Builds the fault tree toolbox category inside the flow-charts group. It adds twelve shapes in a
 * fixed order: six gates, then the event kinds, then the transfer symbol. Each item gets a style
 * name from "Node 1" to "Node 5" and one of three preset sizes, so shapes of a kind share both
 * look and footprint.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a Fault Tree toolbox builder.
    /// </summary>
    public class FaultTreeToolboxBuilder : ToolboxBuilderBase
    {
        protected override string GetGroupCaption()
        {
            return Localize("FlowCharts", "Flow charts");
        }

        protected override string GetGroupName()
        {
            return "FlowCharts";
        }

        protected override string GetCategoryCaption()
        {
            return Localize("FaultTreeDiagram", "Fault Tree diagram");
        }

        protected override string GetCategoryName()
        {
            return "FaultTree";
        }

        public override int Priority
        {
            get
            {
                // The priority is a fixed absolute value, two above the ER builder's 5002.
                return 5004;
            }
        }

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.FaultTree";
        }

        protected override string GetDefaultStyleName()
        {
            return "Node";
        }

        protected override void CreateElements()
        {
            // The names do not follow value order. size1 is 32 by 42 and is used by the six gates,
            // the house event and the transfer symbol. size2 is 48 by 32 and is used by the event,
            // conditional event and undeveloped event. size3 is a 32 square used only by the basic
            // event.
            var size2 = new Vector2D(48, 32);
            var size1 = new Vector2D(32, 42);
            var size3 = new Vector2D(32, 32);
            AddItem(Localize("AndGate", "AND gate"), new FaultTreeAndGate() { StyleName = "Node 1", Size = size1 });
            AddItem(Localize("OrGate", "OR gate"), new FaultTreeOrGate() { StyleName = "Node 1", Size = size1 });
            AddItem(Localize("InhibitGate", "Inhibit gate"), new FaultTreeInhibitGate() { StyleName = "Node 1", Size = size1 });
            AddItem(Localize("PriorityAndGate", "Priority AND gate"), new FaultTreePriorityAndGate() { StyleName = "Node 1", Size = size1 });
            AddItem(Localize("ExclusiveOrGate", "Exclusive OR gate"), new FaultTreeExclusiveOrGate() { StyleName = "Node 1", Size = size1 });
            AddItem(Localize("VotingGate", "Voting gate"), new FaultTreeVotingGate() { StyleName = "Node 1", Size = size1 });
            AddItem(Localize("Event"), new FaultTreeEvent() { StyleName = "Node 2", Size = size2 });
            AddItem(Localize("ConditionalEvent", "Conditional event"), new FaultTreeConditionalEvent() { StyleName = "Node 2", Size = size2 });
            AddItem(Localize("BasicEvent", "Basic event"), new FaultTreeBasicEvent() { StyleName = "Node 3", Size = size3 });
            // The undeveloped and house events share "Node 4" but take different sizes.
            AddItem(Localize("UndevelopedEvent", "Undeveloped event"), new FaultTreeUndevelopedEvent() { StyleName = "Node 4", Size = size2 });
            AddItem(Localize("HouseEvent", "House event"), new FaultTreeHouseEvent() { StyleName = "Node 4", Size = size1 });
            AddItem(Localize("TransferSymbol", "Transfer symbol"), new FaultTreeTransferSymbol() { StyleName = "Node 5", Size = size1 });
        }
    }
}
