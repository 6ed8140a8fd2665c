/*
 * Supplies the containers mockup toolbox category with a localized caption that falls back to
 * "Containers", a fixed category key and a priority 40 above the inherited value. All elements
 * come from the inherited AddContainers helper.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a mockup toolbox builder on the Containers page.
    /// </summary>
    public class ContainerMockupToolboxBuilder : MockupToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("ContainerControls", "Containers");
        }

        protected override string GetCategoryName()
        {
            return "ContainerControls";
        }

        public override int Priority
        {
            get
            {
                return base.Priority + 40;
            }
        }

        protected override void CreateElements()
        {
            AddContainers();
        }
    }
}
