using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// The builder for toolbox of EPC gallery.
    /// </summary>
    public class EpcToolboxBuilder : ToolboxBuilderBase
    {
        /// <summary>
        /// Gets the programmed caption of the gallery group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetGroupCaption()
        {
            // EPC, ER and fault tree all share the "BusinessDiagrams" group, and their priorities
            // order them within it.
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
            return Localize("EpcDiagram", "EPC diagram");
        }

        /// <summary>
        /// Gets the programmed name of the category of the gallery page in the group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryName()
        {
            return "Epc";
        }

        /// <inheritdoc/>
        public override int Priority => 5003;

        /// <summary>
        /// Gets the programmed name of the section for localizing the library elements of this gallery.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.Epc";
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
            // Wide items use 48 by 32; logical connectors use the square 32 by 32.
            var size1 = new Vector2D(48.0, 32.0);
            var size2 = new Vector2D(32.0, 32);
            // Style numbers pair related symbols, such as events with information boxes, so each
            // pair shares "Node N".
            AddItem(Localize("Event"), new EpcEvent { StyleName = "Node 1", Size = size1 });
            AddItem(Localize("InformationBox", "Information box"), new EpcInformationBox { StyleName = "Node 1", Size = size1 });
            AddItem(Localize("Function"), new EpcFunction { StyleName = "Node 2", Size = size1 });
            AddItem(Localize("ProcessPath", "Process path"), new EpcProcessPath { StyleName = "Node 2", Size = size1 });
            // All four logical operators share "Node 3" and the square size.
            AddItem(Localize("XOR"), new EpcXor { StyleName = "Node 3", Size = size2 });
            AddItem(Localize("OR"), new EpcOr { StyleName = "Node 3", Size = size2 });
            AddItem(Localize("AND"), new EpcAnd { StyleName = "Node 3", Size = size2 });
            AddItem(Localize("Joint"), new EpcJoint { StyleName = "Node 3", Size = size2 });
            AddItem(Localize("OrganizationalUnit", "Organizational unit"), new EpcOrganizationalUnit { StyleName = "Node 4", Size = size1 });
            AddItem(Localize("MainProcess", "Main process"), new EpcMainProcess { StyleName = "Node 4", Size = size1 });
            AddItem(Localize("Component"), new EpcComponent { StyleName = "Node 4", Size = size1 });
            AddItem(Localize("InformationalOrMaterial", "Informational or material"), new EpcInformationalOrMaterial { StyleName = "Node 5", Size = size1 });
            AddItem(Localize("InformationBox2", "Information box 2"), new EpcInformationBox2 { StyleName = "Node 5", Size = size1 });
            AddItem(Localize("EnterpriseArea", "Enterprise area"), new EpcEnterpriseArea { StyleName = "Node 5", Size = size1 });
            AddItem(Localize("ProcessGroup", "Process group"), new EpcProcessGroup { StyleName = "Node 6", Size = size1 });
            AddItem(Localize("Document"), new EpcDocument { StyleName = "Node 6", Size = size1 });
            AddItem(Localize("Database"), new EpcDatabase { StyleName = "Node 6", Size = size1 });
        }
    }
}
