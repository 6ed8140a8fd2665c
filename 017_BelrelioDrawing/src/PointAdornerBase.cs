/*
 * Base for round markers that each stand for one model point of an element. Subclasses give Point,
 * color, radius and an optional offset. This class converts between model and view positions,
 * draws the marker with a fill that reflects its state, and hit-tests it.
 */
namespace Belrelio.Drawing
{
	public abstract class PointAdornerBase : Adorner
	{
		public PointAdornerBase(IContainer container, IDrawingElement element) : base(container)
		{
			this.Element = element;
		}

		public IDrawingElement Element { get; }
		public abstract Vector2D Point { get; set; }

		public Vector2D ViewPoint { get
			{
				// Example: if ToView maps Point to (100,100) and the offset is (30,30), ViewPoint
				// is (130,130). Setting (130,130) subtracts the offset before converting back.
				return ViewModel.ToView(Point) + ViewPointOffset;
			}
			set
			{
				Point = ViewModel.ToModel(value - ViewPointOffset);
			}
		}

		protected virtual Vector2D ViewPointOffset { get { return Vector2D.Empty; } }

		protected internal virtual bool IsVisible { get { return true; } }

		protected internal virtual bool IsLocked
		{
			get
			{
				// A null element counts as unlocked.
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

		Pen pen = null;
		FillPattern normalFill = null;
		FillPattern highlightFill = null;
		FillPattern pressedFill = null;
		FillPattern lockedFill = null;

		protected abstract Color GetColor();

		protected virtual Color GetBorderColor()
		{
			return Color.White;
		}

		protected abstract double GetRadius();

		public override void Draw(IDrawingContext context)
		{
			if (IsVisible)
			{
				// GetColor and GetBorderColor are read only on the first visible draw, and the
				// results are cached.
				if (normalFill == null)
				{
					var color = GetColor();
					normalFill = new SolidFill(Color.FromArgb(200, color.R, color.G, color.B));
					highlightFill = new SolidFill(Color.FromArgb(240, color.R, color.G, color.B));
					pressedFill = new SolidFill(Color.FromArgb(255, color.R, color.G, color.B));
					lockedFill = new SolidFill(Color.FromArgb(200, 128, 128, 128));
					pen = new Pen(new SolidFill(GetBorderColor()));
				}
				double r = GetRadius() * ViewModel.DrawingView.AdornerScale;
				FillPattern fill = IsLocked ? lockedFill : (IsPressed ? pressedFill : (IsPointerOver ? highlightFill : normalFill));
				context.DrawEllipse(ViewPoint - new Vector2D(r, r), new Vector2D(r * 2, r * 2), fill, pen);
			}
		}

		public override bool HitTest(Vector2D point)
		{
			// Hidden or locked markers are never hit, and the hit radius equals the drawn radius.
			return IsVisible && !IsLocked && (ViewPoint - point).Length < GetRadius() * ViewModel.DrawingView.AdornerScale;
		}
	}
}
