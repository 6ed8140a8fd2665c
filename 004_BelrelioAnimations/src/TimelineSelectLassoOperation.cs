/*
 * Tracks a drag from StartPoint to the mouse and, on release, selects the key frames the view
 * model finds inside the spanned rectangle. No selection changes while dragging; only the overlay
 * draws.
 */
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    /// <summary>
    /// Drags a rectangle over the timeline rows and selects the key frames inside it on release.
    /// </summary>
    public class TimelineSelectLassoOperation : OperationHandle
    {
        private readonly bool selectMany;
        private readonly bool holding;
        private Vector2D endPos;

        public TimelineSelectLassoOperation(IContainer container, bool selectMany, bool holding) : base(container)
        {
            this.selectMany = selectMany;
            this.holding = holding;
        }

        public TimelineDrawingViewModel ViewModel => base.ViewModel as TimelineDrawingViewModel;

        /// <summary>
        /// The offset from StartPoint is negative when dragging up or left, so the rectangle is
        /// normalized before hit testing or drawing.
        /// </summary>
        private Rectangle2D Lasso => new Rectangle2D(StartPoint, endPos - StartPoint).GetPositiveRectangle();

        protected override void OnStartOperation(MouseData data)
        {
            // Starting at StartPoint keeps the lasso zero-sized until the mouse moves.
            endPos = StartPoint;
        }

        protected override void OnProceedOperation(MouseData data)
        {
            endPos = data.Position;
        }

        protected override void OnEndOperation(MouseData data)
        {
            // Reading the release position keeps the final rectangle correct even if no proceed
            // event followed the last move.
            endPos = data.Position;
            var keyFrames = ViewModel.FindKeyFrames(Lasso).ToList();
            // Shift or select-many adds to the selection; otherwise the lasso replaces it.
            SelectionService.SelectMany(keyFrames, data.ShiftPressed || selectMany ? SelectionMode.Add : SelectionMode.Replace);
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            // A plain click draws no rectangle.
            if (IsMoved)
            {
                AdornerPainter.DrawLasso(Lasso, context);
            }
        }
    }
}
