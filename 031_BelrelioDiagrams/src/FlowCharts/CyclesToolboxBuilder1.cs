namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// The builder for toolbox of cycles gallery.
    /// </summary>
    public class CyclesToolboxBuilder1 : CyclesToolboxBuilderBase
    {
        /// <summary>
        /// Gets the programmed caption of the gallery page in the group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryCaption()
        {
            // The category name returned below differs from the caption key only by having no
            // space in its fallback text.
            return Localize("ArrowsCommon", "Arrows common");
        }

        /// <summary>
        /// Gets the programmed name of the category of the gallery group to place.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryName()
        {
            return "ArrowsCommon";
        }

        /// <inheritdoc/>
        public override int Priority => base.Priority + 10;

        /// <summary>
        /// Creates the elements.
        /// </summary>
        protected override void CreateElements()
        {
            // Every group in this category uses the default part counts of 1 to 6.
            CreateGroup(Localize("Cycle"), () => new ArrowCycle { Kind = ArrowCycleKind.Common }, () => new ArrowCyclePart());
        }
    }
}
