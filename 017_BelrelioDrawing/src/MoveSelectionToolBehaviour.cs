/*
 * Drags the selected elements with the pointer. Prepare records the press point. Move does nothing
 * until the pointer travels more than 7 units; it then fixes the selection, opens a content
 * manipulation and a change-tracker transaction, and starts a MoveOperation. Later moves feed that
 * operation model coordinates, and End closes everything in reverse order. A press that never
 * crosses the threshold leaves IsActive false, so SelectToolBase handles it as a click.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
	public class MoveSelectionToolBehaviour : ToolBehaviour<SelectToolBase>
	{
		/// <summary>
		/// The press point in view coordinates, used only for the drag threshold.
		/// </summary>
		private Vector2D startPos;

		private MoveOperation moveOperation;

		/// <summary>
		/// The element and action chosen by SelectToolBase.MouseDown. They are applied here when
		/// the drag starts, instead of when the button is released.
		/// </summary>
		private IDrawingElement toSelect;

		private SelectAction toSelectAction;

		private TextHintAdorner textHintAdorner;

        public MoveSelectionToolBehaviour(SelectToolBase tool, SelectAction toSelectAction, IDrawingElement toSelect)
            : base(tool)
        {
            ChangeTracker = this.Tool.Container.Resolve<ChangeTracker>();
            ClipboardService = this.Tool.Container.Resolve<ClipboardService>();
            SelectionService = this.Tool.Container.Resolve<SelectionService>();
            this.toSelectAction = toSelectAction;
            this.toSelect = toSelect;
        }

		public ChangeTracker ChangeTracker
		{
			get;
			private set;
		}

        public ClipboardService ClipboardService
        {
            get;
            private set;
        }

        public SelectionService SelectionService
        {
            get;
            private set;
        }

        public override void Prepare(MouseData data)
        {
			startPos = data.Position;
		}

        public override void Move(MouseData data)
        {
            // The threshold separates a click from a drag: from (0,0), a move to (5,5) is about
            // 7.07 units away and starts the drag, while (4,5) is about 6.4 units and does not.
            if (!IsActive && (startPos - data.Position).Length > 7)
            {
                IsActive = true;

                if (toSelectAction == SelectAction.Select)
                {
                    // If an ancestor of the pressed element is already selected, the selection is
                    // kept, so the selected ancestor is what gets moved.
                    if (!IsParentSelected(toSelect))
                    {
                        this.SelectionService.Select(toSelect, SelectionMode.Replace);
                    }
                }
                else if (toSelectAction == SelectAction.SelectByXor)
                {
                    // A Shift drag uses Add rather than Xor, so dragging never deselects the
                    // pressed element; the Xor toggle applies only to a plain click in
                    // SelectToolBase.MouseUp.
                    this.SelectionService.Select(toSelect, SelectionMode.Add);
                }

                Tool.ViewModel.DrawingView.StartContentManipulation();
                // The transaction opens before the operation, and End closes them in the opposite
                // order. Duplication and movement both happen inside them, so they are recorded
                // together.
                ChangeTracker.BeginTransaction();
                ChangeTracker.BeginOperation();

                // With Ctrl held, a copy is made before the MoveOperation is built, so the move
                // works on the selection as it stands after duplication.
                if (data.CtrlPressed && ClipboardService.CanCopy())
                {
                    ClipboardService.Duplicate(0);
                }

                // The selection is adjusted above before Tool.SelectionElement is passed in.
                // Pointer positions are converted to model space before they reach the operation.
                moveOperation = new MoveOperation(Tool.SelectionElement, this.Tool.Container,
					Tool.GetElementsOnSurface(true), Tool.ViewModel.SizeToModel(10));
                moveOperation.Start(Tool.ViewModel.ToModel(data.Position));

                ShowTextHit();
            }

			// Locking is checked on every move. When there is no selection element the check
			// counts as unlocked. A locked selection keeps the transaction open but never moves.
			bool selectionNonModifiable = Tool.SelectionElement?.IsLocked ?? false;

			if (IsActive && !selectionNonModifiable)
			{
				moveOperation.Move(Tool.ViewModel.ToModel(data.Position));
			}
		}

        public override void End(MouseData data)
        {
            // Teardown runs only if the drag actually started, since nothing was opened otherwise.
            if (IsActive)
            {
                HideTextHint();
                moveOperation.End();

                ChangeTracker.EndOperation();
                ChangeTracker.CommitTransaction();
                Tool.ViewModel.DrawingView.EndContentManipulation();
                moveOperation = null;
            }
        }

        /// <summary>
        /// Walks up the parent chain recursively. It returns true as soon as any ancestor is in the
        /// selection, and false when it reaches a root whose Parent is null.
        /// </summary>
        private bool IsParentSelected(IDrawingElement element)
        {
            var parent = element.Parent;
            if (parent == null)
            {
                return false;
            }

            if (this.SelectionService.Selection.Contains(parent))
            {
                return true;
            }

            return IsParentSelected(parent);
        }

        private void ShowTextHit()
        {
            // The hint shows the location of the whole selection element, and it sits in the
            // highlight group so it does not disturb the selection adorners.
            textHintAdorner = new TextHintAdorner(this.Tool.Container, Tool.SelectionElement,
                TextHindAdornerKind.Location);
            Tool.ViewModel.HighlightAdornerGroup.Adorners.Add(textHintAdorner);
        }

        private void HideTextHint()
        {
            Tool.ViewModel.HighlightAdornerGroup.Adorners.Remove(textHintAdorner);
            textHintAdorner = null;
        }
    }
}
