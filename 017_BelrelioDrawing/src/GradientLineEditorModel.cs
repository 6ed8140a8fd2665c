/*
 * Draws the stops of Model.Fill as circles on a horizontal bar and turns pointer input into stop
 * selection, creation and dragging. A press hit-tests the stops. When nothing is hit, a new stop
 * is built in a private clone, and that clone is applied only by a click or a drag. Moving more
 * than 25 units from the press starts dragging an inner stop inside a change-tracker transaction.
 * Each move assigns a new clone with the clamped offset to Model.Fill. Releasing ends the drag,
 * or, if the pointer never moved, counts as a click that selects the stop.
 */
using System;

namespace Belrelio.Drawing
{
	public sealed class GradientLineEditorModel : IDrawingControl
	{
		ChangeTracker changeTracker;

		GradientFillBase editedFill;
		int editedStop;
		bool newStopCreated;

		/// <summary>
		/// Knob radius in drawing units; the line ends are inset by twice this so the end knobs fit
		/// inside Bounds.
		/// </summary>
		const double Radius = 10;

		public GradientLineEditorModel(IContainer container, IGradientFillEditorModel model)
		{
			Container = container;
			ViewService = container.Resolve<IViewService>();
			Model = model;
		}

		public IContainer Container { get; private set; }
		public IGradientFillEditorModel Model { get; private set; }

		public void SetBounds(Rectangle2D rectangle)
		{
			Bounds = rectangle;
		}

		Rectangle2D Bounds { get; set; }
		public Vector2D GradientStartPoint
		{
			get { return Bounds.LeftCenter + new Vector2D(Radius * 2, 0); }
		}

		public Vector2D GradientEndPoint
		{
			get { return Bounds.RightCenter - new Vector2D(Radius * 2, 0); }
		}

		public bool IsPressed { get; private set; }
		public bool IsMoved { get; private set; }

		public bool IsPointerOver { get; private set; }

		public Vector2D StartPosition { get; private set; }
		public Vector2D Position { get; private set; }

		public IViewService ViewService { get; private set; }
		public DrawingViewModel ViewModel
		{
			get { return ViewService.ViewModel; }
		}

		public ChangeTracker ChangeTracker
		{
			// Resolved from the container on first use, then cached.
			get { return changeTracker ?? (changeTracker = Container.Resolve<ChangeTracker>()); }
		}

		public void PointerDown(MouseData data)
		{
			if (Model.Fill == null)
				return;
			IsPressed = true;
			IsMoved = false;
			StartPosition = data.Position;
			Position = data.Position;
			editedFill = Model.Fill;
			editedStop = HitTestStop(data.Position);
			// A result of -1 means no stop was hit, so a stop is created at the press point
			// instead.
			newStopCreated = editedStop == -1;
			if (newStopCreated)
				CreateNewStop(data.Position);
		}

		public void PointerMove(MouseData data)
		{
			Position = data.Position;
			if (IsPressed)
			{
				if (!IsMoved)
				{
					if ((StartPosition - data.Position).Length > 25)
					{
						// End stops never start a drag, so pressing one and moving is treated as a
						// click on release.
						if (editedStop != 0 && editedStop != editedFill.Stops.Count - 1)
						{
							IsMoved = true;
							OnStartOperation();
						}
					}
				}
				if (IsMoved)
					OnProceedOperation();
			}
		}

		public void PointerUp(MouseData data)
		{
			Position = data.Position;
			if (IsPressed)
			{
				if (IsMoved)
				{
					OnEndOperation();
				}
				else
				{
					OnClick();
				}
				IsPressed = false;
			}
		}

		void OnClick()
		{
			// A stop created in PointerDown exists only in editedFill until this assignment.
			if (newStopCreated)
				Model.Fill = editedFill;
			Model.StopIndex = editedStop;
		}

		void OnStartOperation()
		{
			ViewModel.DrawingView.StartContentManipulation();
			ChangeTracker.BeginTransaction();
			ChangeTracker.BeginOperation();
		}

		void OnProceedOperation()
		{
			// Each move clones editedFill, the fill as it was at press time, so offsets do not
			// build up across moves.
			var tempFill = editedFill.GetTypedClone();
			tempFill.Stops[editedStop].Offset = FillUtilities.ClampOffset(Position, GradientStartPoint, GradientEndPoint, editedFill, editedStop);
			tempFill.Seal();
			Model.Fill = tempFill;
		}

		void OnEndOperation()
		{
			// Selects the dragged stop, then closes the operation, transaction and manipulation in
			// the reverse order that OnStartOperation opened them.
			Model.StopIndex = editedStop;
			ChangeTracker.EndOperation();
			ChangeTracker.CommitTransaction();
			ViewModel.DrawingView.EndContentManipulation();
		}

		public int HitTestStop(Vector2D point)
		{
			var fill = Model.Fill;
			if (fill != null)
			{
				var offset = FillUtilities.CalculateOffset(point, GradientStartPoint, GradientEndPoint);
				for (var i = 0; i < fill.Stops.Count; i++)
				{
					var stop = fill.Stops[i];
					// Measures the gap along the line in drawing units. With a 200-unit line, a
					// stop at 0.5 and a point at offset 0.53, the gap is 6, which is under Radius,
					// so the stop is hit. The first matching stop in index order wins.
					if (Math.Abs((GradientEndPoint - GradientStartPoint).Length * (stop.Offset - offset)) < Radius)
						return i;
				}
			}
			return -1;
		}

		public void Draw(IDrawingContext context)
		{
			if (Model.Fill != null)
			{
				var gradient = Model.Fill;

				var stopRadius = Radius;
				var gradientStartPoint = GradientStartPoint;
				var gradientEndPoint = GradientEndPoint;
				// The bar shares the same inset as the stop line, so stop offsets line up with the
				// colors under them.
				var bounds = Bounds.Inflate(-Radius * 2);

				var pattern = new MultiStepLinearFill();
				foreach (var stop in gradient.Stops)
					pattern.Stops.Add(new GradientFillStop(stop.Color, stop.Offset));
				pattern.StartPoint = new Vector2D(0, 0.5);
				pattern.EndPoint = new Vector2D(1, 0.5);

				context.DrawRectangle(bounds.Location, bounds.Size, 0, pattern, Pen.Black);

				foreach (var stop in gradient.Stops)
				{
					var point = gradientStartPoint + (gradientEndPoint - gradientStartPoint) * stop.Offset;

					context.DrawEllipse(point - new Vector2D(stopRadius, stopRadius), new Vector2D(stopRadius * 2, stopRadius * 2), new SolidFill(stop.Color), Pen.Black);
					context.DrawEllipse(point - new Vector2D(stopRadius + 1, stopRadius + 1), new Vector2D((stopRadius + 1) * 2, (stopRadius + 1) * 2), null, Pen.White);

					var index = gradient.Stops.IndexOf(stop);
					var selected = index == Model.StopIndex;

					// The selected stop gets an extra black ring three units outside its knob.
					if (selected)
						context.DrawEllipse(point - new Vector2D(stopRadius + 3, stopRadius + 3), new Vector2D((stopRadius + 3) * 2, (stopRadius + 3) * 2), null, Pen.Black);
				}
			}
		}

		internal void Invalidate()
		{
			// The editor model calls this when the selection or fill changes, so listeners can
			// redraw.
			if (Invalidated != null)
				Invalidated(this, EventArgs.Empty);
		}

		public event EventHandler Invalidated;

		void CreateNewStop(Vector2D point)
		{
			// Works on a clone so the model's fill stays untouched until a click or drag applies
			// it.
			editedFill = editedFill.GetTypedClone();
			editedStop = FillUtilities.CreateNewStop(editedFill, point, GradientStartPoint, GradientEndPoint);
			editedFill.Seal();
		}
	}
}
