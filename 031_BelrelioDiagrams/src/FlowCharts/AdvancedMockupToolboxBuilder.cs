using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Provides a set of displayed objects for the mockup toolbox in "Advanced" section.
    /// </summary>
    public class AdvancedMockupToolboxBuilder : MockupToolboxBuilderBase
    {
        /// <inheritdoc/>
        protected override string GetCategoryCaption()
        {
            // This category keeps the inherited Mockup group and localization section. Only its
            // caption and name are overridden here.
            return Localize("AdvancedControls", "Advanced controls");
        }

        /// <inheritdoc/>
        protected override string GetCategoryName()
        {
            return "AdvancedControls";
        }

        /// <inheritdoc/>
        public override int Priority
        {
            get
            {
                // Adding 20 to the base gives 15020, which sorts this category after Basic
                // controls and before Lists.
                return base.Priority + 20;
            }
        }

        /// <inheritdoc/>
        protected override void CreateElements()
        {
            AddAdvanced();
        }
    }
}
