/*
 * Supplies the basic-controls mockup toolbox category with a localized caption that falls back to
 * "Basic controls", a fixed category key and a priority 10 above the inherited value. All elements
 * come from the inherited AddItems helper.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a mockup toolbox builder on the Item page.
    /// </summary>
    public class ItemMockupToolboxBuilder : MockupToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("BasicControls", "Basic controls");
        }

        protected override string GetCategoryName()
        {
            return "BasicControls";
        }

        public override int Priority
        {
            get
            {
                return base.Priority + 10;
            }
        }

        protected override void CreateElements()
        {
            AddItems();
        }
    }
}
