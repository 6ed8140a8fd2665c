/*
 * Supplies the common-controls mockup toolbox category with a localized caption that falls back to
 * "Common", a fixed category key and a priority 50 above the inherited value. All elements come
 * from the inherited AddCommon helper.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a mockup toolbox builder on the Common page.
    /// </summary>
    public class CommonMockupToolboxBuilder : MockupToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("CommonControls", "Common");
        }

        protected override string GetCategoryName()
        {
            return "CommonControls";
        }

        public override int Priority
        {
            get
            {
                // This is the largest offset among the sibling mockup builders, which use 10, 20,
                // 30, 40 and 50.
                return base.Priority + 50;
            }
        }

        protected override void CreateElements()
        {
            AddCommon();
        }
    }
}
