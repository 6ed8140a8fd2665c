/*
 * Edits a gradient fill on the canvas: its start and end points, an optional second end point, and
 * the offsets of the stops in between. Subclasses map a fill of type T to those points. Pointer
 * down decides what is dragged: the second end point first, else a stop under the pointer, else a
 * new stop inserted at the pointer's offset into a clone. Each drag step clones that fill, applies
 * the move, seals it and publishes it through the fill service inside a change-tracker
 * transaction. After a drag or click, the edited stop becomes the editor's current stop.
 */
using System;
using System.Linq.Expressions;

namespace Belrelio.Drawing
{
	public abstract partial class GradientFillAdornerBase<T>: Adorner where T: GradientFillBase
	{
		protected FillEditorService FillService { get; }

		protected IGradientFillEditorModel Editor {
			get {
				return FillService.Editor as IGradientFillEditorModel;
			}
		}

		private readonly Pen pathPen1 = new Pen (FillPattern.Black, 4, LinePattern.Solid, 0, StrokeCap.Square, StrokeJoin.Flat);
		private static readonly Pen pathPen2 = new Pen (FillPattern.White, 2, LinePattern.Dot, 0, StrokeCap.Square, StrokeJoin.Flat);

		/// <summary>
		/// -1 means no stop is being edited; EditStop ignores negative indices.
		/// </summary>
		private int editedStop = -1;
		protected T editedFill = null;

		/// <summary>
		/// True when pointer down inserted a stop; a plain click must then publish the clone
		/// itself, since no drag step did.
		/// </summary>
		private bool newStopCreated = false;
		private bool movePoint2 = false;

		public GradientFillAdornerBase (IContainer container, FillEditorService service): base (container)
		{
			FillService = service;
		}

		protected abstract Vector2D GetGradientStartPoint (T fill);

		protected abstract Vector2D GetGradientEndPoint (T fill);
		protected abstract Vector2D GetGradientEndPoint2 (T fill);

		protected abstract void SetGradientStartPoint (T fill, Vector2D point);

		protected abstract void SetGradientEndPoint (T fill, Vector2D point);
		protected abstract void SetGradientEndPoint2 (T fill, Vector2D point);

		protected abstract bool ShowPoint2 { get; }

		protected override void OnPointerDown (MouseData data)
		{
			// The second end point is tested before the stops, so it wins where they overlap.
			movePoint2 = HitTestPoint2 (data.Position);
			editedFill = GetFill ();
			if (!movePoint2) {
				editedStop = HitTestStop (data.Position);
				// A press that hits no stop inserts a new one at the pointer's offset.
				newStopCreated = editedStop == -1;
				if (newStopCreated) {
					CreateNewStop (ViewModel.ToModel (data.Position));
				}
			}
		}

		private void CreateNewStop (Vector2D point)
		{
			double offset = CalculateOffset (point);

			// The new stop goes before the first existing stop whose offset is larger than the
			// pointer's offset, or after the last stop when there is none.
			int before = editedFill.Stops.Count;

			for (int i = 0; i < editedFill.Stops.Count; i++) {
				if (editedFill.Stops [i].Offset > offset) {
					before = i;
					break;
				}
			}

			// Before all stops, the new stop copies the first stop's color. Past all stops, it
			// copies the last stop's color. Otherwise it interpolates between its two neighbors.
			Color color = before == 0 ? editedFill.Stops [0].Color
				: before == editedFill.Stops.Count ? editedFill.Stops [before - 1].Color
				: CalculateColor (editedFill.Stops [before - 1].Offset,
				              editedFill.Stops [before].Offset, offset, editedFill.Stops [before - 1].Color, editedFill.Stops [before].Color);

			// Inserting into a clone leaves the published fill untouched until a drag step or
			// click publishes it.
			editedFill = editedFill.GetTypedClone ();
			editedFill.Stops.Insert (before, new GradientFillStop (color, offset));
			// The new stop is the edited one, so the same press can drag it; at index 0 or last it
			// moves the start or end point.
			editedStop = before;
		}

		Color CalculateColor (double offset1, double offset2, double offset, Color color1, Color color2)
		{
			// Linear interpolation with alpha fixed at 255. With offsets 0 and 1 and offset 0.25,
			// d1 is -1/3, so r = 0.75·color1.R + 0.25·color2.R. Since offset1 ≤ offset < offset2,
			// 1 - d1 is at least 1.
			double d1 = (offset1 - offset) / (offset2 - offset);
			double r = (color1.R - d1 * color2.R) / (1 - d1);
			double g = (color1.G - d1 * color2.G) / (1 - d1);
			double b = (color1.B - d1 * color2.B) / (1 - d1);

			return Color.FromArgb (255, (byte)(r), (byte)(g), (byte)(b));
		}

		/// <summary>
		/// Calculate the offset for the given point
		/// </summary>
		/// <returns>The offset.</returns>
		/// <param name="point">Point.</param>
		private double CalculateOffset (Vector2D point)
		{
			Vector2D p1 = GetGradientStartPoint (editedFill);
			Vector2D p2 = GetGradientEndPoint (editedFill);
			// Start (0,0), end (10,0) and pointer (4,3) give the projection (4,0) and offset 0.4;
			// as a ratio of lengths the result is never negative.
			return (point.GetProjection (p1, p2) - p1).Length / (p2 - p1).Length;
		}

		private double ClampOffset (Vector2D point)
		{
			// Only middle stops reach this, so both neighbors exist; the 0.01 margin keeps stops
			// in order, e.g. neighbors at 0.2 and 0.6 limit the offset to 0.21–0.59.
			return (CalculateOffset (point)).Clamp (editedFill.Stops [editedStop - 1].Offset + 0.01, editedFill.Stops [editedStop + 1].Offset - 0.01);
		}

		protected override void OnStartOperation (MouseData data)
		{
			ViewModel.DrawingView.StartContentManipulation ();
			ChangeTracker.BeginTransaction ();
			ChangeTracker.BeginOperation ();
		}

		protected override void OnProceedOperation (MouseData data)
		{
			var fill = editedFill.GetTypedClone ();
			var point = ViewModel.ToModel (data.Position);
			// The first and last stops drag the gradient's start and end points; middle stops
			// change only their offset.
			if (movePoint2) {
				SetGradientEndPoint2 (fill, point);
			} else if (editedStop == 0) {
				SetGradientStartPoint (fill, point);
			} else if (editedStop == editedFill.Stops.Count - 1) {
				SetGradientEndPoint (fill, point);
			} else {
				fill.Stops [editedStop].Offset = ClampOffset (point);
			}
			fill.Seal ();
			FillService.Fill = fill;
		}

		protected override void OnEndOperation (MouseData data)
		{
			ChangeTracker.EndOperation ();
			ChangeTracker.CommitTransaction ();
			ViewModel.DrawingView.EndContentManipulation ();
			EditStop (editedStop);
		}

		protected override void OnCancelOperation (MouseData data)
		{
			ChangeTracker.EndOperation ();
			ChangeTracker.RollbackTransaction ();
			ViewModel.DrawingView.EndContentManipulation ();
		}

		protected override void OnClick (MouseData data)
		{
			if (newStopCreated) {
				// Publishes the clone holding the new stop, since no drag step did.
				FillService.Fill = editedFill;
			}
			EditStop (editedStop);
			// The fill picker is optional; without one, the click only selects the stop.
			var fillPicker = Container.ResolveOptional <IFillPickerUI> ();
			if (fillPicker!=null) {
				fillPicker.ShowFillPicker ();
			}
		}

		protected void EditStop (int stopIndex)
		{
			if (Editor != null && stopIndex >= 0) {
				Editor.StopIndex = stopIndex;
			}
		}

		public override void Draw (IDrawingContext context)
		{
			T fill = GetFill ();
			if (fill != null) {
				Draw (context, fill);
			}
		}

		private const double Radius = 10;

		protected virtual void Draw (IDrawingContext context, T fill)
		{
			double r = Radius;

			Vector2D p1 = ViewModel.ToView (GetGradientStartPoint (fill));
			Vector2D p2 = ViewModel.ToView (GetGradientEndPoint (fill));

			if (ShowPoint2) {
				var p3 = ViewModel.ToView (GetGradientEndPoint2 (fill));
				context.DrawLine (p1, p3, pathPen1);

				context.DrawEllipse (p3 - new Vector2D (r, r), new Vector2D (r * 2, r * 2), FillPattern.White, Pen.Black);
				context.DrawEllipse (p3 - new Vector2D (r + 1, r + 1), new Vector2D ((r + 1) * 2, (r + 1) * 2), null, Pen.White);
			}
			context.DrawLine (p1, p2, pathPen1);
			context.DrawLine (p1, p2, pathPen2);

			foreach (var stop in fill.Stops) {
				// Positions stops along the start–end line in model space, as HitTestStop does, so
				// drawn and clickable stops line up.
				Vector2D p = ViewModel.ToView (GetGradientStartPoint (fill) + (GetGradientEndPoint (fill) - GetGradientStartPoint (fill)) * stop.Offset);
				context.DrawEllipse (p - new Vector2D (r, r), new Vector2D (r * 2, r * 2), new SolidFill (stop.Color), Pen.Black);
				context.DrawEllipse (p - new Vector2D (r + 1, r + 1), new Vector2D ((r + 1) * 2, (r + 1) * 2), null, Pen.White);
				// An extra black ring marks the editor's current stop.
				if (fill.Stops.IndexOf (stop) == Editor.StopIndex) {
					context.DrawEllipse (p - new Vector2D (r + 3, r + 3), new Vector2D ((r + 3) * 2, (r + 3) * 2), null, Pen.Black);
				}
			}
		}

		public override void DrawOverlay (IDrawingContext context)
		{
			Draw (context);
		}

		public int HitTestStop (Vector2D point)
		{
			T fill = GetFill ();

			if (fill != null) {
				for (int i = 0; i < fill.Stops.Count; i++) {
					var stop = fill.Stops [i];
					var p = ViewModel.ToView (GetGradientStartPoint (fill) + (GetGradientEndPoint (fill) - GetGradientStartPoint (fill)) * stop.Offset);
					if ((p - point).Length < Radius) {
						return i;
					}
				}
			}
			return -1;
		}

		bool HitTestLine (Vector2D point)
		{
			T fill = GetFill ();
			if (fill != null) {
				var p1 = ViewModel.ToView (GetGradientStartPoint (fill));
				var p2 = ViewModel.ToView (GetGradientEndPoint (fill));
				// Accepts points within 5 of the start–end line in view coordinates.
				return GeometryUtilities.IsPointOnLine (p1, p2, point, 5);
			}
			return false;
		}

		private bool HitTestPoint2 (Vector2D point)
		{
			if (ShowPoint2) {
				T fill = GetFill ();

				var p = ViewModel.ToView (GetGradientEndPoint2 (fill));
				return (p - point).Length < Radius;
			} else {
				return false;
			}
		}

		public override bool HitTest (Vector2D point)
		{
			// The adorner takes the pointer over any stop, the gradient line or the second end
			// point.
			return HitTestStop (point) != -1 || HitTestLine (point)||HitTestPoint2(point);
		}
	}
}
