/*
 * Zoom tool: dragging draws a rectangle, and on release the view zooms to that region in model
 * coordinates, while a plain click zooms in by a factor of 1.5 at the pointer. Each zoom change is
 * wrapped in StartViewManipulation and EndViewManipulation.
 */
namespace Belrelio.Drawing
{
    public class ZoomLassoOperation : OperationHandle
    {
        private Vector2D endPos;

        public ZoomLassoOperation(IContainer container) : base(container)
        {
        }

        protected Rectangle2D LassoBounds
        {
            get
            {
                // Normalized rectangle from the press point to the latest pointer position, in
                // view coordinates.
                return new Rectangle2D(StartPoint, endPos - StartPoint).GetPositiveRectangle();
            }
        }

        protected override void OnStartOperation(MouseData data)
        {
            endPos = StartPoint;
        }

        protected override void OnEndOperation(MouseData data)
        {
            ViewModel.StartViewManipulation(true);
            ViewModel.ZoomToRegion(ViewModel.ToModel(LassoBounds));
            ViewModel.EndViewManipulation();
        }

        protected override void OnClick(MouseData data)
        {
            ViewModel.StartViewManipulation(true);
            // Multiplies the current scale by 1.5, so 2.0 becomes 3.0, and passes the pointer
            // position along with the new scale.
            ViewModel.ChangeZoom(data.Position, ViewModel.Zoom.Scale * 1.5);
            ViewModel.EndViewManipulation();
        }

        protected override void OnProceedOperation(MouseData data)
        {
            endPos = data.Position;
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            if (IsMoved)
            {
                AdornerPainter.DrawLasso(LassoBounds, context);
            }
        }
    }
}
