/*
 * Supplies the lists mockup toolbox category with a localized caption that falls back to "Lists",
 * a fixed category key and a priority 30 above the inherited value. All elements come from the
 * inherited AddLists helper.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a mockup toolbox builder on the List page.
    /// </summary>
    public class ListMockupToolboxBuilder : MockupToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("ListsControls", "Lists");
        }

        protected override string GetCategoryName()
        {
            return "ListsControls";
        }

        public override int Priority
        {
            get
            {
                return base.Priority + 30;
            }
        }

        protected override void CreateElements()
        {
            AddLists();
        }
    }
}
