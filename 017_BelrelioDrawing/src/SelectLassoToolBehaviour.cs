/*
 * Selects elements by dragging a rectangle. After a 7-unit threshold it shows a lasso adorner and
 * hides the global smart-tag adorners. On release it converts the rectangle to model space and
 * selects the visible, unlocked elements whose bounding boxes lie entirely inside it. A press that
 * never becomes a drag does nothing here, unless the behaviour was created by a long press, in
 * which case it opens the context menu.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class SelectLassoToolBehaviour : ToolBehaviour<SelectToolBase>
	{
		private Vector2D startPos;

		private Vector2D endPos;

		/// <summary>
		/// Set by the tool's SelectMany setting; it works like holding Shift and toggles instead of
		/// replacing.
		/// </summary>
		private bool selectMany;

		/// <summary>
		/// True only when SelectToolBase.Holding created this behaviour after a long press.
		/// </summary>
		private bool holding;

		private SelectionLassoAdorner lassoAdorner;

		public SelectLassoToolBehaviour(SelectToolBase tool, bool selectMany,  bool holding)
			: base(tool)
        {
            this.selectMany = selectMany;
			this.holding = holding;

			SelectionService = this.Tool.Container.Resolve<SelectionService>();
		}

		public SelectionService SelectionService
		{
			get;
			private set;
		}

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

                // SelectToolBase.HideGlobalSmartTagAdorner clears the whole adorner group, so
                // selection adorners are removed during the drag as well.
                Tool.HideGlobalSmartTagAdorner();
            }

			if (IsActive)
            {
                UpdateLasso(startPos, endPos);
            }
        }

        public override void End(MouseData data)
        {
			if (IsActive)
			{
                HideLasso();

				// The rectangle is normalised so dragging up or left works: start (50,50) to end
				// (10,20) gives size (-40,-30), which becomes a positive rectangle at (10,20) of
				// 40 by 30.
				var lassoBounds = Tool.ViewModel.ToModel(new Rectangle2D(startPos, endPos - startPos).GetPositiveRectangle());
				var elements = new List<IDrawingElement>();
				// Ctrl is passed through to GetElementsOnSurface, which decides which elements are
				// candidates.
				foreach (var element in Tool.GetElementsOnSurface(data.CtrlPressed))
				{
					var elementBounds = element.GetBoundingBox();
					// An element must be fully contained, so boxes that only touch the lasso edge
					// are not picked.
					if (lassoBounds.Contains(elementBounds))
					{
						if (element.IsVisible && !DrawingTreeHelper.IsActualLocked(element))
						{
							elements.Add(element);
						}
					}
				}

				if (data.ShiftPressed || selectMany)
				{
					// Replace with an empty list clears the selection, while Xor toggles each
					// captured element.
					this.SelectionService.SelectMany(elements, SelectionMode.Xor);
				}
				else
				{
                    this.SelectionService.SelectMany(elements, SelectionMode.Replace);
				}
			}
			else
			{
				if (holding)
				{
					// Marking the behaviour active stops SelectToolBase.MouseUp from treating this
					// release as a click that changes the selection.
					IsActive = true;
					Tool.ShowContextMenu(data);
				}
			}
		}

		private void ShowLasso(Vector2D startPoint, Vector2D endPoint)
        {
			lassoAdorner = new SelectionLassoAdorner(this.Tool.Container);
            Tool.ViewModel.HighlightAdornerGroup.Adorners.Add(lassoAdorner);

            UpdateLasso(startPoint, endPoint);
        }

        private void HideLasso()
        {
            Tool.ViewModel.HighlightAdornerGroup.Adorners.Remove(lassoAdorner);
        }

        private void UpdateLasso(Vector2D startPoint, Vector2D endPoint)
        {
            // The adorner bounds stay in view coordinates and are also normalised for drags up or
            // left.
            lassoAdorner.Bounds = new Rectangle2D(startPoint, endPoint - startPoint).GetPositiveRectangle();
        }
    }
}
