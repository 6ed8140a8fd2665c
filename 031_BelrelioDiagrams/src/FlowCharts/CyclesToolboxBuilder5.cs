namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// The builder for toolbox of cycles gallery.
    /// </summary>
    public class CyclesToolboxBuilder5 : CyclesToolboxBuilderBase
    {
        /// <summary>
        /// Gets the programmed caption of the gallery page in the group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryCaption()
        {
            // No fallback text is given here, so the key itself serves as the default caption.
            return Localize("Ellipse");
        }

        /// <summary>
        /// Gets the programmed name of the category of the gallery group to place.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryName()
        {
            return "Ellipse";
        }

        /// <inheritdoc/>
        public override int Priority => base.Priority + 50;

        /// <summary>
        /// Creates the elements.
        /// </summary>
        protected override void CreateElements()
        {
            // Ellipse cycles use only 1, 2, 3 and 6 parts, giving four items per direction.
            CreateGroup(Localize("ClockwiseCycle"), () => new EllipseCycle { Kind = EllipseCycleKind.Forward }, () => new EllipseCyclePart(), 1.0, 2.0, 3.0, 6.0);
            // Only the counterclockwise kind sets an arrow cap length, here 1.0.
            CreateGroup(Localize("CounterclockwiseCycle"), () => new EllipseCycle { Kind = EllipseCycleKind.Backward, ArrowCapLength = 1.0 }, () => new EllipseCyclePart(), 1.0, 2.0, 3.0, 6.0);
            // Three directions times four part counts give twelve items on this page.
            CreateGroup(Localize("BidirectionalCycle"), () => new EllipseCycle { Kind = EllipseCycleKind.DoubleSide }, () => new EllipseCyclePart(), 1.0, 2.0, 3.0, 6.0);
        }
    }
}
