/*
 * Base for adorners that show several point markers for one element. Subclasses supply the count,
 * each point's view position, its radius and the color, and create an operation for the pressed
 * point. This class draws the markers and finds the one under the pointer. It forwards pointer
 * events and overlay drawing to that operation until release or cancel.
 */
namespace Belrelio.Drawing
{
	public abstract class MultiPointAdorner : Adorner
	{
		protected Pen pen = null;
		protected FillPattern normalFill = null;
		protected FillPattern highlightFill = null;
		protected FillPattern pressedFill = null;
		protected FillPattern lockedFill = null;
		private int hoverIndex = -1;

		private OperationHandle operation = null;
		
		public MultiPointAdorner(IContainer container, IDrawingElement element) : base(container)
		{
			this.Element = element;
		}

		public IDrawingElement Element { get; }

		protected abstract int GetCount();

		protected abstract int GetRadiusAt(int index);

		protected abstract Color GetColor();

		protected abstract Vector2D GetPointAtIndex(int index);

		protected virtual bool IsLocked
		{
			get
			{
				if (Element != null)
				{
					if (Element is SelectionElement)
					{
						return Element.IsLocked;
					}
					return Element.IsActualLocked();
				}
				return false;
			}
		}

		protected virtual int GetPointIndexAt(Vector2D point)
		{
			// Searches from the last index down while Draw paints in ascending order, so where
			// markers overlap, the one drawn on top wins.
			for (int i = GetCount() - 1; i >= 0; i--)
			{
				// The int radius is multiplied by AdornerScale, and the pointer must lie strictly
				// inside it.
				if ((GetPointAtIndex(i) - point).Length < GetRadiusAt(i) * ViewModel.DrawingView.AdornerScale)
				{
					return i;
				}
			}
			return -1;
		}

		protected virtual void DrawPoint(IDrawingContext context, int index)
		{
			// Fills are built once from the first GetColor result: alpha 200 for normal, 240 for
			// hover and 255 for pressed, plus gray for locked.
			if (normalFill == null)
			{
				var color = GetColor();
				normalFill = new SolidFill(Color.FromArgb(200, color.R, color.G, color.B));
				highlightFill = new SolidFill(Color.FromArgb(240, color.R, color.G, color.B));
				pressedFill = new SolidFill(Color.FromArgb(255, color.R, color.G, color.B));
				lockedFill = new SolidFill(Color.FromArgb(200, 128, 128, 128));
				pen = new Pen(FillPattern.White);
			}
			double r = GetRadiusAt(index) * ViewModel.DrawingView.AdornerScale;
			// Locked beats pressed, and pressed beats hover. IsPressed belongs to the whole
			// adorner, so every marker shows the pressed fill while any of them is held.
			FillPattern fill = IsLocked ? lockedFill : (IsPressed ? pressedFill : (hoverIndex == index ? highlightFill : normalFill));
			DrawPointMarker(context, GetPointAtIndex(index), index, r, fill, pen);
		}

		protected virtual void DrawPointMarker(IDrawingContext context, Vector2D point, int index, double r, FillPattern fill, Pen pen)
		{
			context.DrawEllipse(point - new Vector2D(r, r), new Vector2D(r * 2, r * 2), fill, pen);
		}

		protected abstract OperationHandle CreateOperation(MouseData data, int pointIndex);

		protected override void OnPointerDown(MouseData data)
		{
			var index = GetPointIndexAt(data.Position);
			// A press that misses every marker leaves operation null after the last release, so
			// the move, up and cancel handlers then do nothing.
			if (index != -1)
			{
				operation = CreateOperation(data, index);
			}
			if (operation != null)
			{
				operation.PointerDown(data);
			}
		}
		protected override void OnPointerMove(MouseData data)
		{
			if (operation != null)
			{
				operation.PointerMove(data);
			}
			// Recomputed after forwarding, so the highlighted marker follows the pointer even
			// during a drag.
			hoverIndex = GetPointIndexAt(data.Position);
		}

		protected override void OnPointerUp(MouseData data)
		{
			if (operation != null)
			{
				operation.PointerUp(data);
				operation = null;
			}
		}

		protected override void OnPointerCancel(MouseData data)
		{
			if (operation != null)
			{
				operation.PointerCancel(data);
				operation = null;
			}
		}

		public override void Draw(IDrawingContext context)
		{
			for (int i = 0; i < GetCount(); i++)
			{
				DrawPoint(context, i);
			}
		}
		public override void DrawOverlay(IDrawingContext context)
		{
			if (operation != null)
			{
				operation.DrawOverlay(context);
			}
		}
		public override bool HitTest(Vector2D point)
		{
			return !IsLocked && GetPointIndexAt(point) != -1;
		}
	}
}
