/*
 * Pans the view by dragging the pointer. It opens a view manipulation and uses no change
 * transaction.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public class PanOperation : OperationHandle
    {
        Vector2D panPos;

        public PanOperation(IContainer container)
            : base(container)
        {
        }

        protected override void OnStartOperation(MouseData data)
        {
            this.ViewModel.StartViewManipulation(false);
            this.panPos = this.StartPoint;
        }

        /// <summary>
        /// Pans by the step since the previous event, then stores the new position. Moving from
        /// (100,100) to (110,95) pans by (10,-5), and the next event measures from (110,95).
        /// </summary>
        protected override void OnProceedOperation(MouseData data)
        {
            this.ViewModel.PanView(data.Position - this.panPos);
            this.panPos = data.Position;
        }

        protected override void OnEndOperation(MouseData data)
        {
            this.ViewModel.EndViewManipulation();
        }

        protected override void OnCancelOperation(MouseData data)
        {
            this.ViewModel.EndViewManipulation();
        }

        public override void DrawOverlay(IDrawingContext context)
        {
        }
    }
}
