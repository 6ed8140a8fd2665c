/*
 * Lets the user drag the start and end handles of a linear gradient. Handle positions convert from
 * fill space to global space for display, and back to fill space when a handle moves, without
 * applying the fill's own transform. There is no second end handle: its position is
 * Vector2D.Empty, writes to it are ignored, and ShowPoint2 is false.
 */
namespace Belrelio.Drawing
{
    using Belrelio;

    public class LinearFillAdorner : GradientFillAdornerBase<MultiStepLinearFill>
    {
        public LinearFillAdorner(IContainer container, FillEditorService fillService)
            : base(container, fillService)
        {
        }

        protected override void SetGradientStartPoint(MultiStepLinearFill newFill, Vector2D point)
        {
            newFill.StartPoint = this.FillService.Source.ToFillSpace(point);
        }

        protected override void SetGradientEndPoint(MultiStepLinearFill newFill, Vector2D point)
        {
            newFill.EndPoint = this.FillService.Source.ToFillSpace(point);
        }

        protected override Vector2D GetGradientStartPoint(MultiStepLinearFill fill)
        {
            return this.FillService.Source.ToGlobalSpace(fill.StartPoint);
        }

        protected override Vector2D GetGradientEndPoint(MultiStepLinearFill fill)
        {
            return this.FillService.Source.ToGlobalSpace(fill.EndPoint);
        }

        protected override Vector2D GetGradientEndPoint2(MultiStepLinearFill fill)
        {
            return Vector2D.Empty;
        }

        protected override void SetGradientEndPoint2(MultiStepLinearFill fill, Vector2D point)
        {
        }

        protected override bool ShowPoint2
        {
            get
            {
                return false;
            }
        }
    }
}
