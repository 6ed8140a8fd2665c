using System;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Defines base class for adorners, that provides editing gradient fill editing.
    /// </summary>
    /// <typeparam name="T">A type of gradient style.</typeparam>
    public abstract class GradientFillAdornerBase<T> : Adorner where T:GradientFillBase
    {
        /// <summary>
        /// Stop handles are drawn with this radius in view pixels, and a pointer within the same
        /// distance of a handle's centre counts as a hit on it.
        /// </summary>
        const double Radius = 10.0;

        private static readonly Pen pathPen2 = new Pen(FillPattern.White, 2, LinePattern.Dot, 0, StrokeCap.Round, StrokeJoin.Round);

        private readonly Pen pathPen1 = new Pen(FillPattern.Black, 4, LinePattern.Solid, 0, StrokeCap.Round, StrokeJoin.Round);

        /// <summary>
        /// Holds -1 when no stop is being edited. EditStop ignores negative indexes, so the
        /// editor's selection does not change.
        /// </summary>
        int editedStop = -1;

        /// <summary>
        /// Holds the fill captured at pointer down, or its clone with an inserted stop. Every drag
        /// step clones from it, so the moves do not add up.
        /// </summary>
        protected T editedFill;

        private bool newStopCreated;
        private bool movePoint2;

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="service">The fill editor service.</param>
        public GradientFillAdornerBase(IContainer container, FillEditorService service)
            : base(container)
        {
            FillService = service;
        }

        /// <summary>
        /// Gets a current FillService.
        /// </summary>
        protected FillEditorService FillService { get; }

        /// <summary>
        /// Gets an editor model for the current fill service.
        /// </summary>
        protected IGradientFillEditorModel Editor => FillService.Editor as IGradientFillEditorModel;

        /// <inheritdoc/>
        protected override void OnPointerDown(MouseData data)
        {
            // The second end point is tested first, so a press on that handle drags the handle and
            // never selects or creates a stop.
            movePoint2 = HitTestPoint2(data.Position);
            editedFill = GetFill();

            if (movePoint2 == false)
            {
                editedStop = HitTestStop(data.Position);
                // A press on the line that misses every stop inserts a new stop at the pressed
                // position. The new stop goes into the service fill only on click, or through the
                // first drag step.
                newStopCreated = editedStop == -1;

                if (newStopCreated)
                {
                    CreateNewStop(ViewModel.ToModel(data.Position));
                }
            }
        }

        private void CreateNewStop(Vector2D point)
        {
            double offset = CalculateOffset(point);
            // If no stop has a larger offset, the index stays at the stop count and the new stop
            // is added after the last stop.
            int index = editedFill.Stops.Count;

            for (int i = 0; i < editedFill.Stops.Count; i++)
            {
                if (editedFill.Stops[i].Offset > offset)
                {
                    index = i;
                    break;
                }
            }

            // The colour is found from the neighbouring stops before the fill is cloned,
            // because the clone takes the new stop at this index.
            var color = index == 0 ? editedFill.Stops[0].Color
                : index == editedFill.Stops.Count ? editedFill.Stops[index - 1].Color
                : CalculateColor(editedFill.Stops[index - 1].Offset, editedFill.Stops[index].Offset, offset, editedFill.Stops[index - 1].Color, editedFill.Stops[index].Color);
            editedFill = editedFill.GetTypedClone();
            editedFill.Stops.Insert(index, new GradientFillStop(color, offset));

            editedStop = index;
        }

        private Color CalculateColor(double offset1, double offset2, double offset, Color color1, Color color2)
        {
            // k is the ratio of the distances from the new offset to the two neighbours. With
            // neighbours at 0 and 1 and a new offset of 0.25, k = -0.25/0.75 = -1/3, and the
            // result is color1*0.75 + color2*0.25.
            double k = (offset1 - offset) / (offset2 - offset);
            double r = (color1.R - k * color2.R) / (1 - k);
            double g = (color1.G - k * color2.G) / (1 - k);
            double b = (color1.B - k * color2.B) / (1 - k);

            return Color.FromArgb(255, (byte)r, (byte)g, (byte)b);
        }

        private double CalculateOffset(Vector2D point)
        {
            var startPoint = GetGradientStartPoint(editedFill);
            var endPoint = GetGradientEndPoint(editedFill);

            // The projection onto the gradient line is measured as an unsigned length, so a point
            // before the start gives a positive offset, not a negative one.
            double offset = (point.GetProjection(startPoint, endPoint) - startPoint).Length / (endPoint - startPoint).Length;

            return offset;
        }

        private double ClampOffset(Vector2D point)
        {
            // The stop is kept at least 0.01 inside its neighbours, so stops never cross or
            // coincide. Only inner stops reach this code, because the first and last stops move
            // the end points instead.
            return MathUtilities.Clamp(CalculateOffset(point), editedFill.Stops[editedStop - 1].Offset + 0.01, editedFill.Stops[editedStop + 1].Offset - 0.01);
        }

        /// <inheritdoc/>
        protected override void OnStartOperation(MouseData data)
        {
            this.ViewModel.DrawingView.StartContentManipulation();

            // The whole drag becomes one undoable transaction. A cancel rolls it back as a single
            // unit.
            this.ChangeTracker.BeginTransaction();
            this.ChangeTracker.BeginOperation();
        }

        /// <inheritdoc/>
        protected override void OnProceedOperation(MouseData data)
        {
            // Each move clones the fill captured at pointer down and replaces the service fill
            // with the clone. The fill being shown is never changed in place.
            var newFill = editedFill.GetTypedClone();
            var modelPoint = ViewModel.ToModel(data.Position);

            if (movePoint2)
            {
                SetGradientEndPoint2(newFill, modelPoint);
            }
            else
            {
                // Dragging the first or last stop moves the gradient's start or end point rather
                // than changing the stop's offset.
                if (editedStop == 0)
                {
                    SetGradientStartPoint(newFill, modelPoint);
                }
                else if (editedStop == editedFill.Stops.Count - 1)
                {
                    SetGradientEndPoint(newFill, modelPoint);
                }
                else
                {
                    newFill.Stops[editedStop].Offset = ClampOffset(modelPoint);
                }
            }

            newFill.Seal();
            FillService.Fill = newFill;
        }

        /// <inheritdoc/>
        protected override void OnEndOperation(MouseData data)
        {
            this.ChangeTracker.EndOperation();
            this.ChangeTracker.CommitTransaction();

            this.ViewModel.DrawingView.EndContentManipulation();

            // The dragged stop becomes the selected stop only after the transaction commits.
            EditStop(editedStop);
        }

        /// <inheritdoc/>
        protected override void OnCancelOperation(MouseData data)
        {
            this.ChangeTracker.EndOperation();
            this.ChangeTracker.RollbackTransaction();

            this.ViewModel.DrawingView.EndContentManipulation();
        }

        /// <inheritdoc/>
        protected override void OnClick(MouseData data)
        {
            // A click that made a new stop commits it here, because no drag step has pushed it
            // into the service yet.
            if (newStopCreated)
            {
                FillService.Fill = editedFill;
            }

            EditStop(editedStop);

            var pickerUI = Container.ResolveOptional<IFillPickerUI>();
            if (pickerUI != null)
            {
                pickerUI.ShowFillPicker();
            }
        }

        /// <summary>
        /// Edits the gradient stop.
        /// </summary>
        /// <param name="stopIndex">A zero-based index of a stop.</param>
        protected void EditStop(int stopIndex)
        {
            if (Editor != null && stopIndex >= 0)
            {
                Editor.StopIndex = stopIndex;
            }
        }

        private T GetFill()
        {
            return FillService.Fill as T;
        }

        /// <summary>
        /// Gets the starting point of a gradient.
        /// </summary>
        /// <param name="fill">A gradient fill.</param>
        protected abstract Vector2D GetGradientStartPoint(T fill);

        /// <summary>
        /// Gets the ending point of a gradient.
        /// </summary>
        /// <param name="fill">A gradient fill.</param>
        protected abstract Vector2D GetGradientEndPoint(T fill);

        /// <summary>
        /// Gets the second ending point of a gradient.
        /// </summary>
        /// <param name="fill">A gradient fill.</param>
        protected abstract Vector2D GetGradientEndPoint2(T fill);

        /// <summary>
        /// Sets the starting point of a gradient.
        /// </summary>
        /// <param name="fill">A gradient fill.</param>
        /// <param name="point">A point.</param>
        protected abstract void SetGradientStartPoint(T fill, Vector2D point);

        /// <summary>
        /// Sets the ending point of a gradient.
        /// </summary>
        /// <param name="fill">A gradient fill.</param>
        /// <param name="point">A point.</param>
        protected abstract void SetGradientEndPoint(T fill, Vector2D point);

        /// <summary>
        /// Sets the second ending point of a gradient.
        /// </summary>
        /// <param name="fill">A gradient fill.</param>
        /// <param name="point">A point.</param>
        protected abstract void SetGradientEndPoint2(T fill, Vector2D point);

        /// <inheritdoc/>
        public override void Draw(IDrawingContext context)
        {
            T fill = GetFill();

            if (fill != null)
            {
                Draw(context, fill);
            }
        }

        /// <summary>
        /// Draws an adorner.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        /// <param name="fill">The fill to draw.</param>
        protected virtual void Draw(IDrawingContext context, T fill)
        {
            var arrowSize = Radius;
            var startPoint = ViewModel.ToView(GetGradientStartPoint(fill));
            var endPoint = ViewModel.ToView(GetGradientEndPoint(fill));

            if (ShowPoint2)
            {
                var endPoint2 = ViewModel.ToView(GetGradientEndPoint2(fill));
                context.DrawLine(startPoint, endPoint2, pathPen1);
                context.DrawEllipse(endPoint2 - new Vector2D(arrowSize, arrowSize), new Vector2D(arrowSize * 2, arrowSize * 2), FillPattern.White, Pen.Black);
                context.DrawEllipse(endPoint2 - new Vector2D(arrowSize + 1, arrowSize + 1), new Vector2D((arrowSize + 1) * 2, (arrowSize + 1) * 2), null, Pen.White);
            }

            context.DrawLine(startPoint, endPoint, pathPen1);
            context.DrawLine(startPoint, endPoint, pathPen2);

            foreach (var stop in fill.Stops)
            {
                var location = ViewModel.ToView(GetGradientStartPoint(fill) + (GetGradientEndPoint(fill) - GetGradientStartPoint(fill)) * stop.Offset);
                context.DrawEllipse(location - new Vector2D(arrowSize, arrowSize), new Vector2D(arrowSize * 2, arrowSize * 2), new SolidFill(stop.Color), Pen.Black);
                context.DrawEllipse(location - new Vector2D(arrowSize + 1, arrowSize + 1), new Vector2D((arrowSize + 1) * 2, (arrowSize + 1) * 2), null, Pen.White);

                // IndexOf finds the first equal stop, so the selection ring depends on the stops
                // being distinct.
                if (fill.Stops.IndexOf(stop) == Editor.StopIndex)
                {
                    context.DrawEllipse(location - new Vector2D(arrowSize + 3, arrowSize + 3), new Vector2D((arrowSize + 3) * 2, (arrowSize + 3) * 2), null, Pen.Black);
                }
            }
        }

        /// <inheritdoc/>
        public override void DrawOverlay(IDrawingContext context)
        {
            Draw(context);
        }

        /// <summary>
        /// Tests the point on hit to stop.
        /// </summary>
        /// <param name="point">A point to test.</param>
        /// <returns>The zero-based index of the stop, if any, included.</returns>
        public int HitTestStop(Vector2D point)
        {
            T fill = GetFill();

            if (fill != null)
            {
                for (int i = 0; i < fill.Stops.Count; i++)
                {
                    var stop = fill.Stops[i];
                    {
                        var location = ViewModel.ToView(GetGradientStartPoint(fill) + (GetGradientEndPoint(fill) - GetGradientStartPoint(fill)) * stop.Offset);
                        if ((location - point).Length < Radius)
                        {
                            return i;
                        }
                    }
                }
            }

            return -1;
        }

        private bool HitTestLine(Vector2D point)
        {
            T fill = GetFill();

            if (fill != null)
            {
                var startPoint = ViewModel.ToView(GetGradientStartPoint(fill));
                var endPoint = ViewModel.ToView(GetGradientEndPoint(fill));

                // Pressing within 5 view pixels of the gradient line counts as a hit.
                return GeometryUtilities.IsPointOnLine(startPoint, endPoint, point, 5);
            }

            return false;
        }

        private bool HitTestPoint2(Vector2D point)
        {
            if (ShowPoint2)
            {
                T fill = GetFill();

                var location2 = ViewModel.ToView(GetGradientEndPoint2(fill));
                return (location2 - point).Length < Radius;
            }

            return false;
        }

        /// <summary>
        /// Gets a flag indicating if the second point shoudl be shown.
        /// </summary>
        protected abstract bool ShowPoint2 { get; }

        /// <inheritdoc/>
        public override bool HitTest(Vector2D point)
        {
            // A hit on the line also counts, which lets the adorner take a press that then creates
            // a new stop.
            return HitTestStop(point) != -1 || HitTestLine(point) || HitTestPoint2(point);
        }
    }
}
