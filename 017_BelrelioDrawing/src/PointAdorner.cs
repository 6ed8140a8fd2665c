/*
 * Draggable marker that edits one model point of an element, with optional snapping, inside a
 * change-tracker transaction. The transaction opens only once the drag passes Handle's move
 * threshold, so a plain click records nothing. Release commits it and cancel rolls it back. The
 * style picks radius and colors; OffsetSubPoint draws the marker 30 pixels away from its point
 * with a connecting line. Create builds such an adorner from a property expression.
 */
using System;
using System.Linq.Expressions;

namespace Belrelio.Drawing
{
	public abstract class PointAdorner : PointAdornerBase
	{
		public PointAdorner(IContainer container, IDrawingElement element, bool supportSnap = true, PointAdornerStyle adornerStyle = PointAdornerStyle.MainPoint) : base(container, element)
		{
			this.SupportSnap = supportSnap;
			this.AdornerStyle = adornerStyle;
		}

		public bool SupportSnap { get; private set; }

		public PointAdornerStyle AdornerStyle { get; private set; }
		
		protected override void OnStartOperation(MouseData data)
		{
			// Opened in this order and closed in reverse by the end and cancel hooks below.
			this.ViewModel.StartContentManipulation(null);
			this.ChangeTracker.BeginTransaction();
			this.ChangeTracker.BeginOperation();
		}

		protected override void OnProceedOperation(MouseData data)
		{
			// Subtracting the offset maps the marker position back to the real point, so an offset
			// marker stays under the pointer while dragging.
			Vector2D p = ViewModel.ToModel(data.Position - ViewPointOffset);
			if (SupportSnap)
			{
				Point = SnapService.SnapPoint(p);
			}
			else
			{
				Point = p;
			}
		}

		protected override void OnEndOperation(MouseData data)
		{
			this.ChangeTracker.EndOperation();
			this.ChangeTracker.CommitTransaction();
			this.ViewModel.EndContentManipulation();
		}

		protected override void OnCancelOperation(MouseData data)
		{
			this.ChangeTracker.EndOperation();
			this.ChangeTracker.RollbackTransaction();
			this.ViewModel.EndContentManipulation();
		}

		public override void DrawOverlay(IDrawingContext context)
		{
			
		}

		protected override double GetRadius()
		{
			if (PointerType == MousePointerType.Mouse)
			{
				return AdornerStyle == PointAdornerStyle.MainPoint ? 8 : 6;
			}
			else
			{
				return AdornerStyle == PointAdornerStyle.MainPoint ? 15 : 10;
			}
		}

		protected override Vector2D ViewPointOffset
		{
			get
			{
				if (AdornerStyle == PointAdornerStyle.OffsetSubPoint)
				{
					return new Vector2D(30, 30);
				}
				return Vector2D.Empty;
			}
		}

		protected override Color GetColor()
		{
			switch (AdornerStyle)
			{
				case PointAdornerStyle.MainPoint: return Color.FromArgb(255, 57, 125, 212);
				case PointAdornerStyle.OffsetSubPoint: return Color.Orange;
			}
			return Color.FromArgb(255, 41, 129, 0);
		}

		protected override Color GetBorderColor()
		{
			if (AdornerStyle == PointAdornerStyle.OffsetSubPoint)
			{
				return Color.Black;
			}
			return Color.White;
		}

		public override void Draw(IDrawingContext context)
		{
			if (AdornerStyle == PointAdornerStyle.OffsetSubPoint)
			{
				if (IsVisible)
				{
					// The line runs from 20 pixels up-left of the marker center to the center,
					// along the diagonal toward the point, which sits 30 pixels up-left.
					context.DrawLine(ViewPoint - new Vector2D(20, 20), ViewPoint, Pen.Black);
				}
			}
			base.Draw(context);
		}

		public static PointAdorner Create<ElementType>(IContainer container, ElementType element, Expression<Func<ElementType, Vector2D>> pointSelector, bool supportSnap = true, PointAdornerStyle adornerStyle = PointAdornerStyle.MainPoint, Action<IDrawingContext> customOverlay = null) where ElementType : IDrawingElement
		{
			var property = LambdaHelper.GetPropertyName<ElementType, Vector2D>(pointSelector);
			// The compiled getter and the setter both capture element, so the adorner always reads
			// and writes that same instance.
			var getPoint = pointSelector.Compile();
			var setPoint = LambdaHelper.CreateSetter<ElementType, Vector2D>(pointSelector);
			return new DelegatePointAdorner(container, element, () => getPoint(element), (p) => setPoint(element, p), supportSnap, adornerStyle, false, customOverlay);
		}

	}
}
