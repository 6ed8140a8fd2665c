/*
 * Supplies one mockup toolbox category with a localized caption that falls back to English, a
 * fixed category key and a priority 20 above the inherited value. All elements come from the
 * inherited AddAdvanced helper.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a mockup toolbox builder on the Advanced page.
    /// </summary>
    public class AdvancedMockupToolboxBuilder : MockupToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("AdvancedControls", "Advanced controls");
        }

        protected override string GetCategoryName()
        {
            return "AdvancedControls";
        }

        public override int Priority
        {
            get
            {
                // Among the sibling mockup builders the offsets are 10, 20, 30, 40 and 50, so this
                // category ranks second lowest.
                return base.Priority + 20;
            }
        }

        protected override void CreateElements()
        {
            AddAdvanced();
        }
    }
}
