/*
 * Zooms by dragging a rectangle or by clicking. A drag past 7 units shows a lasso and, on release,
 * zooms to that region. A release without a drag zooms in by a factor of 1.5 around the release
 * point. The view manipulation is opened only inside End, so Cancel has only the lasso to remove.
 */
namespace Belrelio.Drawing
{
	public class ZoomLassoToolBehaviour : ToolBehaviour<Tool>
	{
		private Vector2D startPos;

		private Vector2D endPos;

        SelectionLassoAdorner lassoAdorner;

        public ZoomLassoToolBehaviour(Tool tool)
			: base(tool)
        { }

        public override void Prepare(MouseData data)
        {
			startPos = endPos = data.Position;
        }

        public override void Move(MouseData data)
        {
		    endPos = data.Position;
            if (!IsActive && (startPos - data.Position).Length > 7)
			{
				IsActive = true;

				ShowLasso(startPos, endPos);
            }

            if (IsActive)
			{
                UpdateLasso(startPos, endPos);
			}
        }

        public override void End(MouseData data)
        {
            // Opened for both the region zoom and the click zoom, and always closed at the end of
            // this method.
            Tool.ViewModel.StartViewManipulation(true);
            if (IsActive)
            {
                HideLasso();
                // The lasso rectangle is normalised and converted to model space before zooming,
                // so drags in any direction work.
                Tool.ViewModel.ZoomToRegion(Tool.ViewModel.ToModel(new Rectangle2D(startPos, endPos - startPos)
                    .GetPositiveRectangle()));
            }
            else
            {
                // A plain click multiplies the scale, so 2 becomes 3, centred on the pointer's
                // last position.
                Tool.ViewModel.ChangeZoom(endPos, Tool.ViewModel.Zoom.Scale * 1.5);
            }
            Tool.ViewModel.EndViewManipulation();
        }

        public override void Cancel(MouseData data)
        {
            // Only the adorner is removed: no zoom is applied and no view manipulation is open at
            // this point.
            if (IsActive)
            {
                HideLasso();
            }
        }

        private void ShowLasso(Vector2D startPoint, Vector2D endPoint)
        {
            lassoAdorner = new SelectionLassoAdorner(Tool.Container);
            Tool.ViewModel.HighlightAdornerGroup.Adorners.Add(lassoAdorner);

            UpdateLasso(startPoint, endPoint);
        }

        private void HideLasso()
        {
            Tool.ViewModel.HighlightAdornerGroup.Adorners.Remove(lassoAdorner);
        }

        private void UpdateLasso(Vector2D startPoint, Vector2D endPoint)
        {
            // The lasso bounds stay in view coordinates and are normalised for drags up or left.
            lassoAdorner.Bounds = new Rectangle2D(startPoint, endPoint - startPoint).GetPositiveRectangle();
        }
    }
}
