/*
 * A drag handle at one resize point of an element's logical bounds. Pressing opens a
 * change-tracker transaction and operation, starts a ResizeOperation and shows a size hint. Each
 * mouse move feeds a model-space delta to the operation. Releasing ends the operation, removes the
 * hint and commits, so one drag becomes one transaction. The handle's screen position and cursor
 * angle follow the logical bounds, including rotation, through the move behaviour.
 */
using System.Collections.Generic;
using System.Windows;

namespace Belrelio.Drawing
{
	public class ResizeAdorner : PointAdornerBase
	{
		private IDrawingElement element;
		private double cursorAngle;
		private ResizeOperation operation;
		private bool pressed;
		private Vector2D mousePos;
		private AdornerControl textHintAdornerControl;

		public ResizeAdorner(IContainer container, IDrawingElement element, ResizePoint point, bool is2D, IMoveBehaviour moveBehaviour = null)
			: base(container, element, "IsLocked", InvalidateMode.WhileOperation)
		{
			ResizePoint = point;
			Is2D = is2D;
			this.element = element;
			this.MoveBehaviour = moveBehaviour;
			if (this.MoveBehaviour == null)
			{
				// Falls back to the move behaviour registered for the element when the caller
				// supplies none.
				this.MoveBehaviour = this.Container.Resolve<IMoveBehaviour>(element);
			}
			cursorAngle = (this.ResizePoint.PivotPoint - this.ResizePoint.ControlPoint).Angle.ConvertToDegrees();
		}

		public ResizePoint ResizePoint { get; private set; }
		public IMoveBehaviour MoveBehaviour { get; private set; }

		public bool Is2D { get; private set; }

		public double CursorAngle
		{
			get
			{
				return this.cursorAngle;
			}
			private set
			{
				if (this.cursorAngle != value)
				{
					this.cursorAngle = value;
					RaisePropertyChanged("CursorAngle");
				}
			}
		}

		public override void MouseDown(MouseData data)
		{
			base.MouseDown(data);
			// For a locked element no transaction opens and pressed stays false, so MouseMove and
			// MouseUp do nothing.
			if (!IsLocked)
			{
				this.ChangeTracker.BeginTransaction();
				this.ChangeTracker.BeginOperation();
				var point = ResizePoint;
				if (data.ShiftPressed)
				{
					// if shift is pressed resize by relative to center
					point = new ResizePoint(point.ControlPoint, new Vector2D(0.5, 0.5), point.Directions);
				}

				var ctrl = data.CtrlPressed;

				// If the element's design-time behaviour always keeps aspect ratio, the Ctrl flag
				// is forced on whatever the keyboard state.
				if (Container.Resolve<IDesignTimeBehaviour>(Element).AlwaysKeepAspectRatio)
					ctrl = true;
				operation = new ResizeOperation(element, Container, GetAllElements(),
					View.SizeToModel(10), point, ctrl);
				operation.Start();
				pressed = true;
				mousePos = data.Position;
				textHintAdornerControl = TextHintAdorner.AddControl(Container, Element, TextHindAdornerKind.Size);

			}
		}

		private IEnumerable<IDrawingElement> GetAllElements()
		{
			return ViewSurface.View.GetRootElement().Elements.GetLeafsInTree();
		}

		public override void MouseMove(MouseData data)
		{
			if (pressed)
			{
				// Deltas are incremental: mousePos advances after each step, so the operation
				// receives one small model-space step per mouse move.
				var delta = View.SizeToModel(data.Position - mousePos);
				operation.Move(delta);
				mousePos = data.Position;
			}
		}

		public override void MouseUp(MouseData data)
		{
			base.MouseUp(data);
			if (pressed)
			{
				TextHintAdorner.RemoveContrtol(Container, textHintAdornerControl);
				pressed = false;
				operation.End();
				this.ChangeTracker.EndOperation();
				this.ChangeTracker.CommitTransaction();
			}
		}

		public override string ToolTip
		{
			get
			{
				return LocalizationManager.GetString("Tooltip", "ResizeAdorner",
																						 "Hold Shift: Relative to center \nCtrl: Keep aspect ratio");
			}
		}

		protected override Style GetCursorStyle()
		{
			// Adds the bounds rotation to the handle direction so the cursor lines up with a
			// rotated element: a handle at 45 degrees on bounds rotated 30 gives 75.
			CursorAngle = (this.ResizePoint.PivotPoint - this.ResizePoint.ControlPoint).Angle.ConvertToDegrees() + this.MoveBehaviour.GetLogicalBounds().Rotation;
			return CursorStyles.Resize;
		}

		protected override void UpdateProperties()
		{
			IsLocked = Element.IsLocked;
			var logicalBounds = MoveBehaviour.GetLogicalBounds();
			// ControlPoint is a fraction of the size. For a size of 100×50, a control point of (1,
			// 0.5), no rotation and a location of (10, 10), the model point is (110, 35) before it
			// is mapped to the view.
			Point = View.ToView(logicalBounds.Location + logicalBounds.Size.MultiplyComponents(ResizePoint.ControlPoint).Rotate(logicalBounds.Rotation.ConvertToRadians()));
		}

		public override Style GetControlStyle()
		{
			// CreateResizeAdorners passes Is2D as true for corners and false for edge midpoints,
			// so the two kinds get different styles.
			if (!Is2D) return AdornerStyles.Resize1D;
			return AdornerStyles.Resize2D;
		}

		/// <summary>
		/// Adds eight handles: four corners that resize in two dimensions and four edge midpoints
		/// that resize in one. All eight share the optional move behaviour.
		/// </summary>
		public static void CreateResizeAdorners(IList<Adorner> adorners, IDrawingElement element, IContainer container, IMoveBehaviour moveBehaviour = null)
		{
			adorners.Add(new ResizeAdorner(container, element, Drawing.ResizePoint.TopLeft, true, moveBehaviour));
			adorners.Add(new ResizeAdorner(container, element, Drawing.ResizePoint.BottomRight, true, moveBehaviour));
			adorners.Add(new ResizeAdorner(container, element, Drawing.ResizePoint.BottomLeft, true, moveBehaviour));
			adorners.Add(new ResizeAdorner(container, element, Drawing.ResizePoint.TopRight, true, moveBehaviour));
			adorners.Add(new ResizeAdorner(container, element, Drawing.ResizePoint.BottomCenter, false, moveBehaviour));
			adorners.Add(new ResizeAdorner(container, element, Drawing.ResizePoint.TopCenter, false, moveBehaviour));
			adorners.Add(new ResizeAdorner(container, element, Drawing.ResizePoint.CenterLeft, false, moveBehaviour));
			adorners.Add(new ResizeAdorner(container, element, Drawing.ResizePoint.CenterRight, false, moveBehaviour));
		}
	}
}
