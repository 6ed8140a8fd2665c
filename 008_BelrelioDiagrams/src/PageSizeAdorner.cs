/*
 * Draws a round handle at the page's size point and lets the user drag it to resize the root page,
 * writing a custom pixel paper size. Drag moves are snapped and wrapped in one change-tracker
 * transaction, which is committed on end and rolled back on cancel. Content manipulation stays
 * open for the whole drag, and the overlay shows the page dimensions in the snap service's unit.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	public class PageSizeAdorner : Adorner
	{
		private Pen pen;
		private FillPattern normalFill;
		private FillPattern highlightFill;
		private FillPattern pressedFill;

		public PageSizeAdorner(IContainer container) : base(container)
		{
		}

		public Page Page
		{
			get
			{
				return this.ViewModel.GetRootElement() as Page;
			}
		}

		public Vector2D Point
		{
			get
			{
				var page = this.Page;

				return page.Size;
			}

			set
			{
				var page = this.Page;

				// Each side is clamped to at least 16. In portrait the values go to PaperSize
				// swapped, so dragging to (800, 600) gives PaperSize(600, 800).
				var w = Math.Max(16, value.X);
				var h = Math.Max(16, value.Y);

				if (page.PageOrientation == PageOrientation.Portrait)
				{
					page.PaperSize = new PaperSize(h, w, "Custom", MeasureUnit.Pixel);
				}
				else
				{
					page.PaperSize = new PaperSize(w, h, "Custom", MeasureUnit.Pixel);
				}
			}
		}

		public Vector2D ViewPoint
		{
			get
			{
				return this.ViewModel.ToView(this.Point);
			}

			set
			{
				this.Point = this.ViewModel.ToModel(value);
			}
		}

		protected Color GetColor()
		{
			return Color.LightGreen;
		}

		protected Color GetBorderColor()
		{
			return Color.White;
		}

		protected double GetRadius()
		{
			return 15.0;
		}

		public override void Draw(IDrawingContext context)
		{
			// The fills and pen are created on the first Draw and then reused; alpha 200, 240 and
			// 255 mark the normal, pointer-over and pressed states.
			if (normalFill == null)
			{
				var c = this.GetColor();
				this.normalFill = new SolidFill(Color.FromArgb(200, c.R, c.G, c.B));
				this.highlightFill = new SolidFill(Color.FromArgb(240, c.R, c.G, c.B));
				this.pressedFill = new SolidFill(Color.FromArgb(255, c.R, c.G, c.B));
				this.pen = new Pen(new SolidFill(this.GetBorderColor()), 1.0);
			}

			// The radius is 15 scaled by AdornerScale, the same radius HitTest uses, so the
			// clickable area matches the drawn circle.
			var r = this.GetRadius()*this.ViewModel.DrawingView.AdornerScale;

			var fill = this.IsPressed ? this.pressedFill : (this.IsPointerOver ? this.highlightFill : this.normalFill);

			context.DrawEllipse(this.ViewPoint - new Vector2D(r, r), new Vector2D(r * 2, r * 2), fill, this.pen);
		}

		public override bool HitTest(Vector2D point)
		{
			return (this.ViewPoint - point).Length < this.GetRadius() * this.ViewModel.DrawingView.AdornerScale;
		}

		public override void DrawOverlay(IDrawingContext context)
		{
			var snapService = Container.Resolve<ISnapService>();
			var size = this.Page.PageSize;
			AdornerPainter.DrawSize(context, this.ViewModel, snapService.DrawingMeasureUnit, snapService.Scale, new Rectangle2D(0, 0, size.X, size.Y));
		}

		protected override void OnStartOperation(MouseData data)
		{
			this.ViewModel.StartContentManipulation();
			this.ChangeTracker.BeginTransaction();
			this.ChangeTracker.BeginOperation();
		}

		protected override void OnProceedOperation(MouseData data)
		{
			// The mouse position is converted to model space and snapped before it resizes the
			// page.
			Vector2D p = this.ViewModel.ToModel(data.Position);
			this.Point = this.SnapService.SnapPoint(p);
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

	}
}
