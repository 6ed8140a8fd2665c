namespace Belrelio.Drawing
{
    /// <summary>
    /// Represents an adorner that can edit <see cref="MultiStepLinearFill"/> gradient style.
    /// </summary>
    public class LinearFillAdorner : GradientFillAdornerBase<MultiStepLinearFill>
    {
        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="container">A container.</param>
        /// <param name="fillService">The fill editor service.</param>
        public LinearFillAdorner(IContainer container, FillEditorService fillService) : base(container, fillService)
        {
        }

        /// <inheritdoc/>
        protected override void SetGradientStartPoint(MultiStepLinearFill newFill, Vector2D point)
        {
            // The dragged point is in global model space and is stored in the source's fill space.
            // The getters convert back.
            newFill.StartPoint = FillService.Source.ToFillSpace(point);
        }

        /// <inheritdoc/>
        protected override void SetGradientEndPoint(MultiStepLinearFill newFill, Vector2D point)
        {
            newFill.EndPoint = FillService.Source.ToFillSpace(point);
        }

        /// <inheritdoc/>
        protected override Vector2D GetGradientStartPoint(MultiStepLinearFill fill)
        {
            return FillService.Source.ToGlobalSpace(fill.StartPoint);
        }

        /// <inheritdoc/>
        protected override Vector2D GetGradientEndPoint(MultiStepLinearFill fill)
        {
            return FillService.Source.ToGlobalSpace(fill.EndPoint);
        }

        /// <inheritdoc/>
        protected override Vector2D GetGradientEndPoint2(MultiStepLinearFill fill)
        {
            // Linear gradients have no second end point, so it is never shown or hit-tested.
            return Vector2D.Empty;
        }

        /// <inheritdoc/>
        protected override void SetGradientEndPoint2(MultiStepLinearFill fill, Vector2D point)
        {
        }

        /// <inheritdoc/>
        protected override bool ShowPoint2 => false;
    }
}
