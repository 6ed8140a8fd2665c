using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Provides a set of displayed objects for the mockup toolbox in "Common" section.
    /// </summary>
    public class CommonMockupToolboxBuilder : MockupToolboxBuilderBase
    {
        /// <inheritdoc/>
        protected override string GetCategoryCaption()
        {
            // This category inherits the Mockup group and localization section, like the other
            // mockup categories.
            return Localize("CommonControls", "Common");
        }

        /// <inheritdoc/>
        protected override string GetCategoryName()
        {
            return "CommonControls";
        }

        /// <inheritdoc/>
        public override int Priority
        {
            get
            {
                // Adding 50 to the base gives 15050, which places Common last among the mockup
                // categories.
                return base.Priority + 50;
            }
        }

        /// <inheritdoc/>
        protected override void CreateElements()
        {
            AddCommon();
        }
    }
}
