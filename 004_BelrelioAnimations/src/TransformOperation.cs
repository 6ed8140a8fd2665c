/*
 * Base class for mouse transform operations, which gets its TransformService from the container.
 * Start opens, in order, view content manipulation, the transform target's operation, a change
 * transaction and a change operation. End and cancel close these in reverse order. End commits the
 * changes and cancel rolls them back. Helpers draw angle lines and tooltips.
 */
using Belrelio.Drawing;
using Belrelio;

namespace Belrelio.Animations
{
    public abstract class TransformOperation : OperationHandle
    {
        private readonly Pen pen = new Pen(FillPattern.LightGray, 1, LinePattern.DashDot, 0, StrokeCap.Round, StrokeJoin.Round);
        private readonly Font font = new Font("Arial", 12, false, false);

        public TransformOperation(IContainer container) : base(container)
        {
            TransformService = Container.Resolve<TransformService>();
        }

        public TransformService TransformService { get; }


        protected override void OnStartOperation(MouseData data)
        {
            ViewModel.DrawingView.StartContentManipulation();
            TransformService.TransformTarget.StartTransformOperation();
            // The transaction opens before the operation and closes after it, keeping the two
            // nested.
            ChangeTracker.BeginTransaction();
            ChangeTracker.BeginOperation();
        }

        protected override void OnEndOperation(MouseData data)
        {
            ChangeTracker.EndOperation();
            ChangeTracker.CommitTransaction();
            TransformService.TransformTarget.EndTransformOperation();
            ViewModel.DrawingView.EndContentManipulation();
        }

        protected override void OnCancelOperation(MouseData data)
        {
            ChangeTracker.EndOperation();
            // Cancelling undoes every change recorded since OnStartOperation.
            ChangeTracker.RollbackTransaction();
            TransformService.TransformTarget.EndTransformOperation();
            ViewModel.DrawingView.EndContentManipulation();
        }

        protected void DrawAngle(IDrawingContext context, Vector2D pivot, double angle)
        {
            Vector2D pivotView = ViewModel.ToView(pivot);

            // The line runs from the pivot to the pointer, both in view coordinates.
            context.DrawLine(pivotView, this.CurrentPoint, pen);
            
            // The angle shows at most one decimal. For example, 12.34 prints as "12.3" and 90 as
            // "90".
            DrawTooltipText(context, angle.ToString("####0.#"));
        }

        protected void DrawTooltipText(IDrawingContext context, string tooltip)
        {
            // The tooltip sits 50 view units above the top center of the full bounding box.
            Vector2D p = ViewModel.ToView(TransformService.FullBoundingBox.TopCenter) - new Vector2D(0, 50);

            AdornerPainter.DrawText(context, p, tooltip, font);
        }

    }
}
