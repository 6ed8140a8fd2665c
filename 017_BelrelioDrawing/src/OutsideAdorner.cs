/*
 * Base for round buttons placed just outside an element, such as the move handles. The constructor
 * turns a corner code with components from -1 to 1 into a relative position in the bounds plus an
 * outward pixel displacement. ViewPoint recomputes the position from the element's logical bounds
 * on every read. Unless the element is locked, a press creates an operation through
 * CreateOperation. Pointer events and overlay drawing then go to that operation until release or
 * cancel.
 */
using System;

namespace Belrelio.Drawing
{
	public abstract class OutsideAdorner : Adorner
	{
		public OutsideAdorner(IContainer container, IDrawingElement element, Vector2D position, bool atBoundingBox, IMoveBehaviour moveBehaviour = null) : base(container)
		{
			this.Element = element;
			this.MoveBehaviour = moveBehaviour;
			if (MoveBehaviour == null)
			{
				MoveBehaviour = Container.Resolve<IMoveBehaviour>(element);
			}
			// Example: (-1,1) becomes relative (0,1) with displacement (-40,40) times
			// AdornerScale; (0,0) gives the center with no displacement.
			this.RelativePosition = position / 2 + new Vector2D(0.5, 0.5);
			this.AbsolutePositionDisplacement = position * 40 * ViewModel.DrawingView.AdornerScale;
			this.AtBoundingBox = atBoundingBox;
		}
		
		public IDrawingElement Element { get; private set; }

		public IMoveBehaviour MoveBehaviour { get; private set; }

		public Vector2D ViewPoint
		{
			get
			{
				return GetPosition();
			}
			set
			{
				SetPosition(value);
			}
		}

		public Vector2D RelativePosition { get; set; }
		
		public Vector2D AbsolutePositionDisplacement { get; set; }

		public bool AtBoundingBox { get; private set; }

		protected Vector2D GetPoint(LogicalBounds bounds, Vector2D relativePosition, Vector2D absolutePositionDisplacement)
		{
			// Offsets are measured along the element's own axes, then rotated by Rotation degrees
			// about Location. With Rotation 90, dx 10 and dy 0, the point lands at Location plus
			// (0,10).
			double dx = bounds.Size.X * relativePosition.X + absolutePositionDisplacement.X;
			double dy = bounds.Size.Y * relativePosition.Y + absolutePositionDisplacement.Y;
			double rad = bounds.Rotation * Math.PI / 180.0;
			double cos = Math.Cos(rad);
			double sin = Math.Sin(rad);
			return new Vector2D(bounds.Location.X + dx * cos - dy * sin, bounds.Location.Y + dx * sin + dy * cos);
		}

		private Vector2D GetPosition()
		{
			if (!this.AtBoundingBox)
			{
				// In rotated mode, the displacement is converted to model size first, so it turns
				// with the element before the result goes to view coordinates.
				return ViewModel.ToView(GetPoint(MoveBehaviour.GetLogicalBounds(), RelativePosition, ViewModel.SizeToModel(AbsolutePositionDisplacement)));
			}
			else
			{
				// In bounding-box mode, this uses the axis-aligned box of the bounds, normalized
				// to positive size. The displacement is added in view pixels after conversion, so
				// it ignores rotation.
				var rect = MoveBehaviour.GetLogicalBounds().GetBoundingBox().GetPositiveRectangle();
				return ViewModel.ToView(rect.Location + rect.Size.MultiplyComponents(RelativePosition)) + AbsolutePositionDisplacement;
			}
		}

		/// <summary>
		/// Empty here, so assigning ViewPoint has no effect unless a subclass overrides this.
		/// </summary>
		protected virtual void SetPosition(Vector2D value)
		{
			
		}

		protected virtual OperationHandle CreateOperation()
		{
			return null;
		}

		protected override void OnPointerDown(MouseData data)
		{
			base.OnPointerDown(data);
			// A locked element gets no operation, but Handle still reports a click on release.
			if (!IsLocked)
			{
				currentOperation = CreateOperation();
				if (currentOperation != null)
				{
					currentOperation.PointerDown(data);
				}
			}
		}

		protected override void OnPointerMove(MouseData data)
		{
			base.OnPointerMove(data);
			if (currentOperation != null)
			{
				currentOperation.PointerMove(data);
			}
		}

		protected override void OnPointerUp(MouseData data)
		{
			base.OnPointerUp(data);
			if (currentOperation != null)
			{
				currentOperation.PointerUp(data);
				currentOperation = null;
			}
		}

		protected override void OnPointerCancel(MouseData data)
		{
			base.OnPointerCancel(data);
			if (currentOperation != null)
			{
				currentOperation.PointerCancel(data);
				currentOperation = null;
			}
		}

		OperationHandle currentOperation = null;

		Pen normalPen = null;
		Pen highlightPen = null;
		FillPattern normalFill = null;
		FillPattern highlightFill = null;
		FillPattern lockedFill = null;
		FillPattern backFill = null;

		bool IsLocked
		{
			get
			{
				// Element is read without a null check, so outside adorners expect a non-null
				// element.
				if (Element is SelectionElement)
				{
					return Element.IsLocked;
				}
				return Element.IsActualLocked();
			}
		}

		protected virtual Color GetColor()
		{
			return Color.Red;
		}

		public virtual string Symbol
		{
			get
			{
				return "\xE006";
			}
		}

		protected double GetRadius()
		{
			// 14 pixels for a mouse and 20 for other pointers, before AdornerScale.
			return PointerType == MousePointerType.Mouse ? 14 : 20;
		}

		public override void Draw(IDrawingContext context)
		{
			if (normalFill == null)
			{
				var color = GetColor();
				normalFill = new SolidFill(GetColor());
				highlightFill = new SolidFill(GetColor());
				backFill = FillPattern.White;
				lockedFill = new SolidFill(Color.LightGray);
				normalPen = new Pen(new SolidFill(Color.FromArgb(255, 200, 200, 200)));
				highlightPen = new Pen(new SolidFill(GetColor()));
			}
			double r = GetRadius() * ViewModel.DrawingView.AdornerScale;
			FillPattern fill = IsLocked ? lockedFill : normalFill;
			// Locking wins over hover: a locked button keeps the normal ring pen and the light
			// gray fill.
			Pen pen = (IsPointerOver && !IsLocked) ? highlightPen : normalPen;
			// A white disc two pixels wider is drawn first, so its ring shows around the colored
			// inner disc.
			context.DrawEllipse(ViewPoint - new Vector2D(r + 2, r + 2), new Vector2D((r + 2) * 2, (r + 2) * 2), backFill, pen);
			context.DrawEllipse(ViewPoint - new Vector2D(r, r), new Vector2D(r * 2, r * 2), fill, null);
			DrawIcon(context, ViewPoint, r);
		}

		protected virtual void DrawIcon(IDrawingContext context, Vector2D center, double r)
		{
			Rectangle2D rect = new Rectangle2D(center - new Vector2D(r, r), new Vector2D(r * 2, r * 2));
			context.DrawText(Symbol, rect, VAlign.Center, TextAlign.Center, new Font("#Symbols", 20 * ViewModel.DrawingView.AdornerScale, false, false, false, false), FillPattern.White);
		}

		public override void DrawOverlay(IDrawingContext context)
		{
			if (currentOperation != null)
			{
				currentOperation.DrawOverlay(context);
			}
		}

		public override bool HitTest(Vector2D point)
		{
			// Uses the inner radius and ignores locking, so a locked button still receives
			// presses.
			return (ViewPoint - point).Length < GetRadius() * ViewModel.DrawingView.AdornerScale;
		}
	}
}
