using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Provides a set of displayed objects for the mockup toolbox in "Lists" section.
    /// </summary>
    public class ListMockupToolboxBuilder : MockupToolboxBuilderBase
    {
        /// <inheritdoc/>
        protected override string GetCategoryCaption()
        {
            // This category stays in the Mockup group and shares its localization section with the
            // other mockup builders.
            return Localize("ListsControls", "Lists");
        }

        /// <inheritdoc/>
        protected override string GetCategoryName()
        {
            return "ListsControls";
        }

        /// <inheritdoc/>
        public override int Priority
        {
            get
            {
                // Adding 30 to the base gives 15030, which sorts Lists after Advanced and before
                // Containers.
                return base.Priority + 30;
            }
        }

        /// <inheritdoc/>
        protected override void CreateElements()
        {
            AddLists();
        }
    }
}
