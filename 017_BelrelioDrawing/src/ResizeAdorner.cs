/*
 * Resize handle placed on a point of the element's rotated logical bounds. Unlike PointAdorner, it
 * starts a ResizeTransaction on the press itself, without waiting for a drag threshold. It feeds
 * the transaction the pointer's movement since the previous event. Release commits the change
 * tracker and cancel rolls it back. CreateResizeAdorners adds a set of eight handles.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
	public class ResizeAdorner : PointAdornerBase
	{
		public ResizeAdorner(IContainer container, IDrawingElement element, ResizePoint point, bool is2D = false, IMoveBehaviour moveBehaviour = null) : base(container, element)
		{
			this.ResizePoint = point;
			this.Is2D = is2D;
			this.MoveBehaviour = moveBehaviour;
			if (MoveBehaviour == null)
			{
				MoveBehaviour = Container.Resolve<IMoveBehaviour>(element);
			}
		}

		public ResizePoint ResizePoint { get; private set; }
		public IMoveBehaviour MoveBehaviour { get; private set; }
		public bool Is2D { get; private set; }

		public override Vector2D Point
		{
			get
			{
				var bounds = MoveBehaviour.GetLogicalBounds();
				Vector2D pos = bounds.Location;
				Vector2D size = bounds.Size;
				// Example: with bounds at (0,0), size (100,50) and a control point of (1,0.5), the
				// unrotated offset is (100,25). That offset is then rotated by the bounds'
				// rotation and added to Location.
				size = size.MultiplyComponents(ResizePoint.ControlPoint);
				return pos + size.Rotate(GeometryUtilities.ConvertToRadians(bounds.Rotation));
			}
			set
			{
				
			}
		}

		protected override Color GetColor()
		{
			return Color.FromArgb(255, 57, 125, 212);
		}

		protected override double GetRadius()
		{
			if (PointerType == MousePointerType.Mouse)
			{
				// Corner handles (Is2D) are larger: 8 versus 6 for a mouse, 15 versus 10
				// otherwise.
				return Is2D ? 8 : 6;
			}
			else
			{
				return Is2D ? 15 : 10;
			}
		}
		
		ResizeTransaction transaction = null;
		Vector2D mousePos;
		
		protected override void OnPointerDown(MouseData data)
		{
			// A locked element leaves transaction null, so move, up and cancel are ignored.
			if (!IsLocked)
			{
				ViewModel.StartContentManipulation(null);
				ChangeTracker.BeginTransaction();
				ChangeTracker.BeginOperation();
				var ctrlpoint = ResizePoint;
				// Shift rebuilds the resize point with (0.5, 0.5) as its second vector, keeping
				// ControlPoint and Directions.
				if (data.ShiftPressed)
				{
					ctrlpoint = new ResizePoint(ctrlpoint.ControlPoint, new Vector2D(0.5, 0.5), ctrlpoint.Directions);
				}
				bool proportional = data.CtrlPressed;
				// Ctrl asks for proportional resizing, and the element's design-time behaviour can
				// force it regardless of Ctrl.
				if (Container.Resolve<IDesignTimeBehaviour>(Element).AlwaysKeepAspectRatio)
				{
					proportional = true;
				}
				// The 10 is a view-pixel length converted to model units. Every leaf element under
				// the root is passed to the transaction.
				transaction = new ResizeTransaction(Element, Container, GetAllElements(), ViewModel.SizeToModel(10), ctrlpoint, proportional);
				transaction.Start();
				mousePos = data.Position;
			}
		}
		protected override void OnPointerMove(MouseData data)
		{
			if (transaction != null)
			{
				// Movement is incremental: going from (100,100) to (104,97) passes the model size
				// of (4,-3). mousePos then advances, so the next move is measured from here.
				var displacement = ViewModel.SizeToModel(data.Position - mousePos);
				transaction.Move(displacement);
				mousePos = data.Position;
			}
		}
		protected override void OnPointerUp(MouseData data)
		{
			if (transaction != null)
			{
				// The transaction ends before the change tracker closes, in reverse of the begin
				// order in OnPointerDown.
				transaction.End();
				transaction = null;
				ChangeTracker.EndOperation();
				ChangeTracker.CommitTransaction();
				ViewModel.EndContentManipulation();
			}
		}

		protected override void OnPointerCancel(MouseData data)
		{
			if (transaction != null)
			{
				transaction.End();
				transaction = null;
				ChangeTracker.EndOperation();
				ChangeTracker.RollbackTransaction();
				ViewModel.EndContentManipulation();
			}
		}
		
		
		IEnumerable<IDrawingElement> GetAllElements()
		{
			return this.ViewModel.GetRootElement().Elements.GetLeafsInTree();
		}
		
		public override void DrawOverlay(IDrawingContext context)
		{
			if (transaction != null)
			{
				transaction.DrawOverlay(context);
			}
		}

		public static void CreateResizeAdorners(IList<Adorner> adorners, IDrawingElement element, IContainer container, IMoveBehaviour moveBehaviour = null)
		{
			// Corners are added first with Is2D true, then the four edge centers with Is2D false.
			adorners.Add(new ResizeAdorner(container, element, ResizePoint.TopLeft, true, moveBehaviour));
			adorners.Add(new ResizeAdorner(container, element, ResizePoint.BottomRight, true, moveBehaviour));
			adorners.Add(new ResizeAdorner(container, element, ResizePoint.BottomLeft, true, moveBehaviour));
			adorners.Add(new ResizeAdorner(container, element, ResizePoint.TopRight, true, moveBehaviour));
			adorners.Add(new ResizeAdorner(container, element, ResizePoint.BottomCenter, false, moveBehaviour));
			adorners.Add(new ResizeAdorner(container, element, ResizePoint.TopCenter, false, moveBehaviour));
			adorners.Add(new ResizeAdorner(container, element, ResizePoint.CenterLeft, false, moveBehaviour));
			adorners.Add(new ResizeAdorner(container, element, ResizePoint.CenterRight, false, moveBehaviour));
		}
	}
}
