using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Provides a set of displayed objects for the mockup toolbox in "Items" section.
    /// </summary>
    public class ItemMockupToolboxBuilder : MockupToolboxBuilderBase
    {
        /// <inheritdoc/>
        protected override string GetCategoryCaption()
        {
            // Overrides only the category, so these entries stay in the shared Mockup group and
            // localization section.
            return Localize("BasicControls", "Basic controls");
        }

        /// <inheritdoc/>
        protected override string GetCategoryName()
        {
            return "BasicControls";
        }

        /// <inheritdoc/>
        public override int Priority
        {
            get
            {
                // Adding 10 to the base gives 15010, which places Basic controls first among the
                // mockup categories.
                return base.Priority + 10;
            }
        }

        /// <inheritdoc/>
        protected override void CreateElements()
        {
            AddItems();
        }
    }
}
