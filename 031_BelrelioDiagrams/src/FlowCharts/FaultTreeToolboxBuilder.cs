using Belrelio.Diagrams.FaultTree;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// The builder for toolbox of fault tree gallery.
    /// </summary>
    public class FaultTreeToolboxBuilder : ToolboxBuilderBase
    {
        /// <summary>
        /// Gets the programmed caption of the gallery group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetGroupCaption()
        {
            // Fault tree is the last business page, at priority 5004.
            return LocalizeGroup("BusinessDiagrams", "Business Diagrams");
        }

        /// <summary>
        /// Gets the programmed group name of the gallery group to place.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetGroupName()
        {
            return "BusinessDiagrams";
        }

        /// <summary>
        /// Gets the programmed caption of the gallery page in the group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryCaption()
        {
            return Localize("FaultTreeDiagram", "Fault Tree diagram");
        }

        /// <summary>
        /// Gets the programmed name of the category of the gallery page in the group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryName()
        {
            return "FaultTree";
        }

        /// <inheritdoc/>
        public override int Priority => 5004;

        /// <summary>
        /// Gets the programmed name of the section for localizing the library elements of this gallery.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.FaultTree";
        }

        /// <inheritdoc/>
        protected override string GetDefaultStyleName()
        {
            return "Node";
        }

        /// <summary>
        /// Creates the elements.
        /// </summary>
        protected override void CreateElements()
        {
            // There are three sizes: 48 by 32 for wide events, 32 by 42 for the taller gates and
            // symbols, and 32 by 32 for the round basic event.
            var size = new Vector2D(48.0, 32.0);
            var smallSize = new Vector2D(32.0, 42.0);
            var tinySize = new Vector2D(32.0, 32.0);
            // All six gates share "Node 1" and smallSize, so they look uniform on the page.
            AddItem(Localize("AndGate", "AND gate"), new FaultTreeAndGate { StyleName = "Node 1", Size = smallSize });
            AddItem(Localize("OrGate", "OR gate"), new FaultTreeOrGate { StyleName = "Node 1", Size = smallSize });
            AddItem(Localize("InhibitGate", "Inhibit gate"), new FaultTreeInhibitGate { StyleName = "Node 1", Size = smallSize });
            AddItem(Localize("PriorityAndGate", "Priority AND gate"), new FaultTreePriorityAndGate { StyleName = "Node 1", Size = smallSize });
            AddItem(Localize("ExclusiveOrGate", "Exclusive OR gate"), new FaultTreeExclusiveOrGate { StyleName = "Node 1", Size = smallSize });
            AddItem(Localize("VotingGate", "Voting gate"), new FaultTreeVotingGate { StyleName = "Node 1", Size = smallSize });
            AddItem(Localize("Event"), new FaultTreeEvent { StyleName = "Node 2", Size = size });
            AddItem(Localize("ConditionalEvent", "Conditional event"), new FaultTreeConditionalEvent { StyleName = "Node 2", Size = size });
            AddItem(Localize("BasicEvent", "Basic event"), new FaultTreeBasicEvent { StyleName = "Node 3", Size = tinySize });
            AddItem(Localize("UndevelopedEvent", "Undeveloped event"), new FaultTreeUndevelopedEvent { StyleName = "Node 4", Size = size });
            // The house event shares "Node 4" with the undeveloped event but uses the taller
            // smallSize.
            AddItem(Localize("HouseEvent", "House event"), new FaultTreeHouseEvent { StyleName = "Node 4", Size = smallSize });
            AddItem(Localize("TransferSymbol", "Transfer symbol"), new FaultTreeTransferSymbol { StyleName = "Node 5", Size = smallSize });
        }
    }
}
