/*
 * Adds the EPC diagram category to the "Business Diagrams" toolbox group, with Priority 5003.
 * CreateElements adds sixteen EPC shapes in a fixed order. Each run of related shapes shares one
 * of the styles "Node 1" through "Node 6". The logical connectors XOR, OR, AND and Joint use a
 * 32x32 square size, and every other shape is 48x32.
 */
using Belrelio;
using Belrelio.Core;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.Connections.Design;

namespace Belrelio.Diagrams.FlowCharts
{
    public class EpcToolboxBuilder : ToolboxBuilderBase
    {
        protected override string GetGroupCaption()
        {
            return this.LocalizeGroup("BusinessDiagrams", "Business Diagrams");
        }
        protected override string GetGroupName() => "BusinessDiagrams";
        protected override string GetCategoryCaption() => this.Localize("EpcDiagram", "EPC diagram");
        protected override string GetCategoryName() => "Epc";
        public override int Priority => 5003;
        protected override string GetLocalizeSectionName() => "Belrelio.Diagrams.FlowCharts.Epc";
        protected override string GetDefaultStyleName() => "Node";
        
        /// <summary>
        /// Items are added in the order of these calls, and each one sets its own StyleName and
        /// Size.
        /// </summary>
        protected override void CreateElements()
        {
            // These two sizes are passed to every item below, so changing one resizes a whole set
            // of shapes.
            Vector2D size = new Vector2D(48, 32);
            Vector2D sizeSquare = new Vector2D(32, 32);

            this.AddItem(this.Localize("Event"), new EpcEvent() { StyleName = "Node 1", Size = size });
            this.AddItem(this.Localize("InformationBox", "Information box"), new EpcInformationBox() { StyleName = "Node 1", Size = size });

            this.AddItem(this.Localize("Function"), new EpcFunction() { StyleName = "Node 2", Size = size });
            this.AddItem(this.Localize("ProcessPath", "Process path"), new EpcProcessPath() { StyleName = "Node 2", Size = size });

            // The four connector shapes share style "Node 3" and the square size, unlike the wider
            // event, function and object shapes around them.
            this.AddItem(this.Localize("XOR"), new EpcXor() { StyleName = "Node 3", Size = sizeSquare });
            this.AddItem(this.Localize("OR"), new EpcOr() { StyleName = "Node 3", Size = sizeSquare });
            this.AddItem(this.Localize("AND"), new EpcAnd() { StyleName = "Node 3", Size = sizeSquare });
            this.AddItem(this.Localize("Joint"), new EpcJoint() { StyleName = "Node 3", Size = sizeSquare });

            this.AddItem(this.Localize("OrganizationalUnit", "Organizational unit"), new EpcOrganizationalUnit() { StyleName = "Node 4", Size = size });
            this.AddItem(this.Localize("MainProcess", "Main process"), new EpcMainProcess() { StyleName = "Node 4", Size = size });
            this.AddItem(this.Localize("Component"), new EpcComponent() { StyleName = "Node 4", Size = size });

            this.AddItem(this.Localize("InformationalOrMaterial", "Informational or material"), new EpcInformationalOrMaterial() { StyleName = "Node 5", Size = size });
            this.AddItem(this.Localize("InformationBox2", "Information box 2"), new EpcInformationBox2() { StyleName = "Node 5", Size = size });
            this.AddItem(this.Localize("EnterpriseArea", "Enterprise area"), new EpcEnterpriseArea() { StyleName = "Node 5", Size = size });

            this.AddItem(this.Localize("ProcessGroup", "Process group"), new EpcProcessGroup() { StyleName = "Node 6", Size = size });
            this.AddItem(this.Localize("Document"), new EpcDocument() { StyleName = "Node 6", Size = size });
            this.AddItem(this.Localize("Database"), new EpcDatabase() { StyleName = "Node 6", Size = size });
        }
    }
}
