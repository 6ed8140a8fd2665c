/*
 * Lets the user move, rotate, scale and skew a bitmap fill by dragging three handles drawn over
 * it. Each handle is a ControlPoint that maps a fixed point of the fill's unit square through the
 * fill transform into global space, and rewrites that transform when dragged. On pointer down the
 * current fill is captured and the hit handle is chosen. Each drag step clones the captured fill,
 * lets the handle change the clone, seals it and publishes it through the fill service. All of
 * this runs inside one change-tracker transaction, which is committed or rolled back at the end.
 */
using System.ComponentModel;
using System.Linq.Expressions;

namespace Belrelio.Drawing
{
	public class BitmapFillAdorner: Adorner
	{
		/// <summary>
		/// Handles keep no state and read or write only the fill passed in, so one instance per
		/// handle kind serves every drag.
		/// </summary>
		public abstract class ControlPoint
		{
			public abstract Vector2D GetPoint (FillEditorService fillService, BitmapFill fill);
			public abstract void SetPoint (FillEditorService fillService, BitmapFill fill, Vector2D point);
		}

		public sealed class CenterControlPoint: ControlPoint
		{
			public override Vector2D GetPoint (FillEditorService fillService, BitmapFill fill)
			{
				return fillService.Source.ToGlobalSpace (fill.Transform.Apply (new Vector2D (0.5, 0.5)));
			}

			public override void SetPoint (FillEditorService fillService, BitmapFill fill, Vector2D point)
			{
				point = fillService.Source.ToFillSpace (point);
				Vector2D old = fill.Transform.Apply (new Vector2D (0.5, 0.5));
				// Translating by the gap between the pointer and the current center puts the
				// center exactly on the pointer.
				Vector2D diff = point - old;
				fill.Transform *= AffineTransform.CreateTranslateTransform (diff);
			}
		}

		public sealed class TransformControlPoint1: ControlPoint
		{
			public override Vector2D GetPoint (FillEditorService fillService, BitmapFill fill)
			{
				return fillService.Source.ToGlobalSpace (fill.Transform.Apply (new Vector2D (1, 0.5)));
			}

			public override void SetPoint (FillEditorService fillService, BitmapFill fill, Vector2D point)
			{
				Vector2D old = fill.Transform.Apply (new Vector2D (0.5, 0.5));
				Vector2D oldDiff = fill.Transform.Apply (new Vector2D (1, 0.5)) - old;
				Vector2D diff = fillService.Source.ToFillSpace (point) - old;
				// The angle change and length ratio of the center-to-handle vector set the new
				// transform; e.g. an old vector of length 0.5 and a new one of length 1 give zoom
				// 2.
				double angle = diff.Angle - oldDiff.Angle;
				double zoom = 1;
				// A zero-length old vector would divide by zero, so the scale stays 1.
				if (oldDiff.Length > 0) {
					zoom = diff.Length / oldDiff.Length;
				}
				// Moving the center to the origin first and back afterwards makes the rotation and
				// scale pivot on the fill center, which stays put.
				fill.Transform *= AffineTransform.CreateTranslateTransform (-old) *
					AffineTransform.CreateRotateTransform (angle) *
					AffineTransform.CreateScaleTransform (new Vector2D (zoom, zoom)) *
					AffineTransform.CreateTranslateTransform (old);
			}
		}

		public sealed class TransformControlPoint2: ControlPoint
		{
			public override Vector2D GetPoint (FillEditorService fillService, BitmapFill fill)
			{
				return fillService.Source.ToGlobalSpace (fill.Transform.Apply (new Vector2D (0.5, 0)));
			}

			public override void SetPoint (FillEditorService fillService, BitmapFill fill, Vector2D point)
			{
				Vector2D p1 = fill.Transform.Apply (new Vector2D (0.5, 0.5));
				Vector2D p2 = fill.Transform.Apply (new Vector2D (1, 0.5));
				Vector2D p3 = fill.Transform.Apply (new Vector2D (0.5, 0));
				Vector2D q3 = fillService.Source.ToFillSpace (point);
				// The center and first handle map to themselves and the second handle's old
				// position maps to the pointer, so only the second axis is stretched or skewed.
				AffineTransform t = AffineTransform.CreateByPoints (p1, p2, p3, p1, p2, q3);
				fill.Transform *= t;
			}
		}

		public BitmapFillAdorner (IContainer container, FillEditorService service)
			: base (container)
		{
			FillService = service;
		}

		private FillEditorService FillService { get; }

		private IDrawingProcessor processor;

		private IDrawingProcessor Processor {
			get {
				return processor ?? (processor = Container.Resolve<IDrawingProcessor> ());
			}
		}

		/// <summary>
		/// The two pens are drawn over each other: a 4-wide solid black line under a 2-wide dotted
		/// white one.
		/// </summary>
		private readonly Pen pathPen1 = new Pen (FillPattern.Black, 4, LinePattern.Solid, 0, StrokeCap.Square, StrokeJoin.Flat);
		private static readonly Pen pathPen2 = new Pen (FillPattern.White, 2, LinePattern.Dot, 0, StrokeCap.Square, StrokeJoin.Flat);

		/// <summary>
		/// Captured at pointer down; each drag step starts from a fresh clone of it, so the result
		/// depends only on the current pointer and not on earlier steps.
		/// </summary>
		private BitmapFill editedFill;

		private ControlPoint centerControlPoint = new CenterControlPoint ();
		private ControlPoint transformControlPoint1 = new TransformControlPoint1 ();
		private ControlPoint transformControlPoint2 = new TransformControlPoint2 ();
		private ControlPoint currentControlPoint;

		protected override void OnPointerDown (MouseData data)
		{
			editedFill = GetFill ();

			// Handles are tested in this order, so where they overlap the center wins, then handle
			// 1.
			if (HitTestPoint (centerControlPoint, data.Position)) {
				currentControlPoint = centerControlPoint;
				return;
			}
			if (HitTestPoint (transformControlPoint1, data.Position)) {
				currentControlPoint = transformControlPoint1;
				return;
			}
			if (HitTestPoint (transformControlPoint2, data.Position)) {
				currentControlPoint = transformControlPoint2;
				return;
			}
		}

		protected override void OnStartOperation (MouseData data)
		{
			ViewModel.DrawingView.StartContentManipulation ();
			// Opened here and closed in reverse order in OnEndOperation or OnCancelOperation;
			// rollback restores the fill from before the drag.
			ChangeTracker.BeginTransaction ();
			ChangeTracker.BeginOperation ();
		}

		protected override void OnProceedOperation (MouseData data)
		{
			var fill = editedFill.GetTypedClone ();
			// The pointer goes from view to model coordinates here, and the handle converts it on
			// into fill space.
			currentControlPoint.SetPoint (FillService, fill, ViewModel.ToModel (data.Position));
			fill.Seal ();
			FillService.Fill = fill;
		}

		protected override void OnEndOperation (MouseData data)
		{
			ChangeTracker.EndOperation ();
			ChangeTracker.CommitTransaction ();
			ViewModel.DrawingView.EndContentManipulation ();
		}

		protected override void OnCancelOperation (MouseData data)
		{
			ChangeTracker.EndOperation ();
			ChangeTracker.RollbackTransaction ();
			ViewModel.DrawingView.EndContentManipulation ();
		}

		private BitmapFill GetFill ()
		{
			// Null when the current fill is not a bitmap fill; Draw and HitTestPoint then do
			// nothing.
			return FillService.Fill as BitmapFill;
		}

		public override void Draw (IDrawingContext context)
		{
			BitmapFill fill = GetFill ();
			if (fill != null) {
				Draw (context, fill);
			}
		}

		/// <summary>
		/// Radius in view units, shared by drawing and hit testing, so the clickable area matches
		/// the drawn circle at any zoom.
		/// </summary>
		private const double Radius = 10;

		protected virtual void Draw (IDrawingContext context, BitmapFill fill)
		{
			double r = Radius;

			Vector2D control = ViewModel.ToView (centerControlPoint.GetPoint (FillService, fill));
			Vector2D transform1 = ViewModel.ToView (transformControlPoint1.GetPoint (FillService, fill));
			Vector2D transform2 = ViewModel.ToView (transformControlPoint2.GetPoint (FillService, fill));

			context.DrawLine (control, transform1, pathPen1);
			context.DrawLine (control, transform1, pathPen2);

			context.DrawLine (control, transform2, pathPen1);
			context.DrawLine (control, transform2, pathPen2);

			// Circles are drawn after the lines so they sit on top.
			DrawPoint (context, r, control);
			DrawPoint (context, r, transform1);
			DrawPoint (context, r, transform2);
		}

		private static void DrawPoint (IDrawingContext context, double r, Vector2D center)
		{
			// A white disc with a black outline inside a white ring one unit larger; r 10 gives a
			// disc 20 across and a ring 22 across.
			context.DrawEllipse (center - new Vector2D (r, r), new Vector2D (r * 2, r * 2), FillPattern.White, Pen.Black);
			context.DrawEllipse (center - new Vector2D (r + 1, r + 1), new Vector2D ((r + 1) * 2, (r + 1) * 2), null, Pen.White);
		}

		public override void DrawOverlay (IDrawingContext context)
		{
			Draw (context);
		}

		private bool HitTestPoint (ControlPoint controlPoint, Vector2D point)
		{
			BitmapFill fill = GetFill ();
			if (fill == null) {
				return false;
			}
			// The test is strict, so a pointer 6 right and 8 down from a handle is exactly 10 away
			// and misses.
			return (ViewModel.ToView (controlPoint.GetPoint (FillService, fill)) - point).Length < Radius;
		}

		public override bool HitTest (Vector2D point)
		{
			return
				 HitTestPoint (centerControlPoint, point) ||
				 HitTestPoint (transformControlPoint1, point) ||
				 HitTestPoint (transformControlPoint2, point);
		}
	}
}
