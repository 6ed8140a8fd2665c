/*
 * Fills the Fault Tree category of the Business Diagrams group with six logic gates, five event
 * kinds and a transfer symbol. Only CreateElements does real work. The other overrides return
 * fixed names, captions, a priority of 5004 and the localization section. Every item sets its own
 * style and size, so the Node default returned here is replaced for all twelve items.
 */
using Belrelio.Drawing;
using System.Diagnostics;

namespace Belrelio.Diagrams.FlowCharts
{
  public  class FaultTreeToolboxBuilder : ToolboxBuilderBase
    {
        protected override string GetGroupCaption()
        {
            return LocalizeGroup(GetGroupName(),"Business Diagrams");
        }

        /// <summary>
        /// Returns the same group name as ErToolboxBuilder, and GetGroupCaption passes it with the
        /// same Business Diagrams fallback.
        /// </summary>
        protected override string GetGroupName()
        {
            return "BusinessDiagrams";
        }

        protected   override string GetCategoryCaption()
        {
            return Localize("FaultTreeDiagram", "Fault Tree diagram");
        }

        protected override string GetCategoryName()
        {
            return "FaultTree";
        }

        public override int Priority
        { get { return 5004; } }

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
            // The three sizes are reused across items. The 48 by 32 size goes to the event,
            // conditional event and undeveloped event. The 32 by 42 size, taller than wide, goes
            // to the gates, the house event and the transfer symbol. The 32 by 32 square goes only
            // to the basic event.
            var largeShapeSize = new Vector2D(48, 32);
            var smallShapeSize = new Vector2D(32, 42);
            var smallRombieSize = new Vector2D(32, 32);
            // Styles group the symbols: all gates use Node 1, the plain and conditional events
            // Node 2, the basic event Node 3, the undeveloped and house events Node 4, and the
            // transfer symbol Node 5.
            AddItem(Localize("AndGate", "AND gate"), new FaultTreeAndGate
            {
                StyleName = "Node 1",
                Size = smallShapeSize

            });
            AddItem(Localize("OrGate", "OR gate"), new FaultTreeOrGate
            {
                StyleName = "Node 1",
                Size = smallShapeSize

            });
            AddItem(Localize("InhibitGate", "Inhibit gate"), new FaultTreeInhibitGate
            {
                StyleName = "Node 1",
                Size = smallShapeSize
            });

            AddItem(Localize("PriorityAndGate", "Priority AND gate"), new FaultTreePriorityAndGate
            {
                StyleName = "Node 1",
                Size = smallShapeSize
            });

            AddItem(Localize("ExclusiveOrGate", "Exclusive OR gate"), new FaultTreeExclusiveOrGate
            {
                StyleName = "Node 1",
                Size = smallShapeSize
            });

            AddItem(Localize("VotingGate", "Voting gate"), new FaultTreeVotingGate
            {
                StyleName = "Node 1",
                Size = smallShapeSize
            });

            AddItem(Localize("Event"), new FaultTreeEvent
            {
                StyleName = "Node 2",
                Size = largeShapeSize
            });

            AddItem(Localize("ConditionalEvent", "Conditional event"), new FaultTreeConditionalEvent
            {
                StyleName = "Node 2",
                Size = largeShapeSize

            });

            // This is the only square item, so basic events start with equal width and height.
            AddItem(Localize("BasicEvent", "Basic event"), new FaultTreeBasicEvent
            {
                StyleName = "Node 3",
                Size = smallRombieSize
            });

            AddItem(Localize("UndevelopedEvent", "Undeveloped event"), new FaultTreeUndevelopedEvent
            {
                StyleName = "Node 4",
                Size =largeShapeSize
            });

            AddItem(Localize("HouseEvent", "House event"), new FaultTreeHouseEvent
            {
                StyleName = "Node 4",
                Size = smallShapeSize
            });

            AddItem(Localize("TransferSymbol", "Transfer symbol"), new FaultTreeTransferSymbol
            {
                StyleName = "Node 5",
                Size = smallShapeSize
            });


        }
    }
}
