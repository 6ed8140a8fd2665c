using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// The builder for toolbox of flow chart symbols gallery.
    /// </summary>
    public class MostUsedFlowChartToolboxBuilder : ToolboxBuilderBase
    {
        /// <summary>
        /// Gets the programmed caption of the gallery group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetGroupCaption()
        {
            // This page and the "All Shapes" page share the group name "FlowCharts", so both
            // appear under one group.
            return LocalizeGroup("FlowCharts", "Flow charts");
        }

        /// <summary>
        /// Gets the programmed group name of the gallery group to place.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetGroupName()
        {
            return "FlowCharts";
        }

        /// <summary>
        /// Gets the programmed name of the category of the gallery page in the group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryName()
        {
            // The category name contains a space, while its caption key below does not.
            return "Main Shapes";
        }

        /// <summary>
        /// Gets the programmed caption of the gallery page in the group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryCaption()
        {
            return Localize("MainShapes", "Main Shapes");
        }

        /// <inheritdoc/>
        public override int Priority => 5000;

        /// <summary>
        /// Gets the programmed name of the section for localizing the library elements of this gallery.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.FlowCharts";
        }

        /// <inheritdoc/>
        protected override string GetDefaultStyleName()
        {
            return "Node";
        }

        /// <summary>
        /// Creates the elements.
        /// </summary>
        protected override void CreateElements()
        {
            // These four shapes are also on the "All Shapes" page, and no size is set, so each
            // keeps its class default.
            AddItem(Localize("Terminator"), new FlowChartTerminator());
            AddItem(Localize("Process"), new FlowChartProcess());
            AddItem(Localize("Document"), new FlowChartDocument());
            AddItem(Localize("Decision"), new FlowChartDecision());
        }
    }
}
