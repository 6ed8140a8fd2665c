/*
 * Turns raw pointer events into a press, drag and click protocol for on-canvas handles. The public
 * Pointer methods update IsPressed, IsMoved, IsPointerOver and the points, then call the matching
 * protected virtual hooks that subclasses override. A press becomes a drag only once the pointer
 * moves farther than Tool.MinMove from StartPoint. A release then ends that operation; without
 * such a move it counts as a click.
 */
namespace Belrelio.Drawing
{
	public abstract class Handle
	{
		public Handle(IContainer container)
		{
			this.Container = container;
			// Resolved at construction because ViewModel and PointerType read it on every access.
			// The other services below are resolved on first access and cached in their fields.
			ViewService = container.Resolve<IViewService>();
		}

		public IViewService ViewService { get; }

		public DrawingViewModel ViewModel
		{
			get
			{
				return ViewService.ViewModel;
			}
		}

		private ChangeTracker changeTracker;
		public ChangeTracker ChangeTracker
		{
			get
			{
				return changeTracker ?? (changeTracker = Container.Resolve<ChangeTracker>());
			}
		}
		private SelectionService selectionService;
		public SelectionService SelectionService
		{
			get
			{
				return selectionService ?? (selectionService = Container.Resolve<SelectionService>());
			}
		}
		private ISnapService snapService;
		public ISnapService SnapService
		{
			get
			{
				return snapService ?? (snapService = Container.Resolve<ISnapService>());
			}
		}
		private ClipboardService clipboardService;
		public ClipboardService ClipboardService
		{
			get
			{
				return clipboardService ?? (clipboardService = Container.Resolve<ClipboardService>());
			}
		}

		public MousePointerType PointerType
		{
			get
			{
				// Falls back to Mouse when the view service, view model or drawing view is
				// missing, so sizes that depend on it take the mouse values.
				return ViewService?.ViewModel?.DrawingView?.PointerType ?? MousePointerType.Mouse;
			}
		}

		public IContainer Container { get; }

		public bool IsPressed { get; private set; }

		public bool IsMoved { get; private set; }

		public bool IsPointerOver { get; private set; }

		public Vector2D StartPoint { get; private set; }

		public Vector2D CurrentPoint { get; private set; }
		public abstract void DrawOverlay(IDrawingContext context);

		public void PointerDown(MouseData data)
		{
			IsPressed = true;
			IsMoved = false;
			StartPoint = data.Position;
			CurrentPoint = StartPoint;
			OnPointerDown(data);
		}

		public void PointerMove(MouseData data)
		{
			if (IsPressed)
			{
				if (!IsMoved)
				{
					// Example: a press at (10,10) and a move to (13,14) give a distance of 5. That
					// starts the operation only if 5 is greater than Tool.MinMove; smaller jitter
					// stays a click.
					if ((StartPoint - data.Position).Length > Tool.MinMove)
					{
						IsMoved = true;
						OnStartOperation(data);
					}
				}
				// Checked again rather than with an else, so the move that crosses the threshold
				// both starts and proceeds the operation in one call.
				if(IsMoved)
				{
					OnProceedOperation(data);
				}
			}
			// Updated after the operation hooks, so they still see the previous CurrentPoint while
			// the new position arrives in data.
			CurrentPoint = data.Position;
			OnPointerMove(data);
		}

		public void PointerUp(MouseData data)
		{
			if (IsPressed)
			{
				if (IsMoved)
				{
					OnEndOperation(data);
				}
				else
				{
					OnClick(data);
				}
				IsPressed = false;
			}
			CurrentPoint = data.Position;
			OnPointerUp(data);
		}

		public void PointerEnter(MouseData data)
		{
			IsPointerOver = true;
			OnPointerEnter(data);
		}

		public void PointerLeave(MouseData data)
		{
			IsPointerOver = false;
			OnPointerLeave(data);
		}

		public void PointerCancel(MouseData data)
		{
			if (IsPressed)
			{
				if (IsMoved)
				{
					OnCancelOperation(data);
				}
				IsPressed = false;
			}
			CurrentPoint = data.Position;
			OnPointerCancel(data);
		}

		protected virtual void OnPointerDown(MouseData data) { }

		protected virtual void OnPointerMove(MouseData data) { }

		protected virtual void OnPointerUp(MouseData data) { }

		protected virtual void OnPointerCancel(MouseData data) { }

		protected virtual void OnPointerEnter(MouseData data) { }

		protected virtual void OnPointerLeave(MouseData data) { }

		protected virtual void OnStartOperation(MouseData data) { }

		protected virtual void OnEndOperation(MouseData data) { }

		protected virtual void OnProceedOperation(MouseData data) { }

		protected virtual void OnCancelOperation(MouseData data) { }

		protected virtual void OnClick(MouseData data) { }
	}
}
