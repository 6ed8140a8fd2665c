using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Provides a set of displayed objects for the mockup toolbox in "Containers" section.
    /// </summary>
    public class ContainerMockupToolboxBuilder : MockupToolboxBuilderBase
    {
        /// <inheritdoc/>
        protected override string GetCategoryCaption()
        {
            // This category inherits the Mockup group and localization section. Only the category
            // caption and name are set here.
            return Localize("ContainerControls", "Containers");
        }

        /// <inheritdoc/>
        protected override string GetCategoryName()
        {
            return "ContainerControls";
        }

        /// <inheritdoc/>
        public override int Priority
        {
            get
            {
                // Adding 40 to the base gives 15040, which sorts Containers after Lists and before
                // Common.
                return base.Priority + 40;
            }
        }

        /// <inheritdoc/>
        protected override void CreateElements()
        {
            AddContainers();
        }
    }
}
