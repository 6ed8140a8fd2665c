namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// The builder for toolbox of cycles gallery.
    /// </summary>
    public class CyclesToolboxBuilder2 : CyclesToolboxBuilderBase
    {
        /// <summary>
        /// Gets the programmed caption of the gallery page in the group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryCaption()
        {
            // This category's name and caption key are both "ArrowsCommon2", which sets it apart
            // from the "ArrowsCommon" page.
            return Localize("ArrowsCommon2", "Arrows common 2");
        }

        /// <summary>
        /// Gets the programmed name of the category of the gallery group to place.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryName()
        {
            return "ArrowsCommon2";
        }

        /// <inheritdoc/>
        public override int Priority => base.Priority + 20;

        /// <summary>
        /// Creates the elements.
        /// </summary>
        protected override void CreateElements()
        {
            // Common2 arrows add a clearance of 0.1 between parts; the part counts stay at the
            // default 1 to 6.
            CreateGroup(Localize("Cycle"), () => new ArrowCycle { Kind = ArrowCycleKind.Common2, Clearance = 0.1 }, () => new ArrowCyclePart());
        }
    }
}
