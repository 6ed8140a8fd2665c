namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// The builder for toolbox of cycles gallery.
    /// </summary>
    public class CyclesToolboxBuilder3 : CyclesToolboxBuilderBase
    {
        /// <summary>
        /// Gets the programmed caption of the gallery page in the group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryCaption()
        {
            // The caption key matches the category name returned below.
            return Localize("ArrowsPlain", "Arrows plain");
        }

        /// <summary>
        /// Gets the programmed name of the category of the gallery group to place.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryName()
        {
            return "ArrowsPlain";
        }

        /// <inheritdoc/>
        public override int Priority => base.Priority + 30;

        /// <summary>
        /// Creates the elements.
        /// </summary>
        protected override void CreateElements()
        {
            // Plain arrows use the default part counts of 1 to 6.
            CreateGroup(Localize("Cycle"), () => new ArrowCycle { Kind = ArrowCycleKind.Plain }, () => new ArrowCyclePart());
        }
    }
}
