/*
 * Lets a drag move the pivot of the transform target, which follows the pointer directly with no
 * snapping and no overlay drawn.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    public class MovePivotOperation : TransformOperation
    {
        private Vector2D currentPoint;

        public MovePivotOperation(IContainer container) : base(container)
        {
        }

        protected override void OnStartOperation(MouseData data)
        {
            base.OnStartOperation(data);
            currentPoint = base.StartPoint;
        }

        protected override void OnProceedOperation(MouseData data)
        {
            var viewModel = base.ViewModel;

            // Mouse positions arrive in view coordinates but the pivot is set in model space, so
            // the pointer is converted first.
            var modelPoint = viewModel.ToModel(data.Position);

            this.TransformService.TransformTarget.SetPivot(modelPoint);

            currentPoint = data.Position;
        }

        public override void DrawOverlay(IDrawingContext context)
        {
        }
    }
}
