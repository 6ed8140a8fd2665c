using System;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Defines base class to edit <see cref="GradientFillBase"/> derived style.
    /// </summary>
    /// <typeparam name="T">A gradient fill type to edit.</typeparam>
    public abstract class GradientFillEditorModel<T> : FillTypeEditorModelOfT<T>, IGradientFillEditorModel where T:GradientFillBase
    {
        private int stopIndex;

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="service">The fill editor service.</param>
        public GradientFillEditorModel(IContainer container, FillEditorService service)
            : base(container, service)
        {
            GradientLine = new GradientLineEditorModel(container, this);
        }

        /// <inheritdoc/>
        public override bool IsGradient => true;

        /// <inheritdoc/>
        public override Color Color
        {
            get
            {
                if (Fill == null)
                {
                    return Color.Transparent;
                }
                else
                {
                    // StopIndex is not range-checked here; UpdateCore resets it to 0 when the fill
                    // has fewer stops.
                    return Fill.Stops[StopIndex].Color;
                }
            }
            set
            {
                if (Fill != null)
                {
                    if(Fill.Stops.Count > stopIndex)
                    {
                        T newStyle = Fill.GetTypedClone();
                        newStyle.Stops[StopIndex].Color = value;
                        newStyle.Seal();
                        Fill = newStyle;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the offset of a gradient stop.
        /// </summary>
        public double Offset
        {
            get
            {
                if (Fill == null)
                {
                    return 0;
                }
                else
                {
                    // The offset is shown as a percentage, 0.25 becoming 25. The setter divides by
                    // 100 to reverse this.
                    return Fill.Stops[StopIndex].Offset * 100;
                }
            }
            set
            {
                if (Fill != null)
                {
                    if (Fill.Stops.Count > stopIndex)
                    {
                        T newStyle = Fill.GetTypedClone();
                        newStyle.Stops[StopIndex].Offset = value / 100;
                        newStyle.Seal();
                        Fill = newStyle;
                    }
                }
            }
        }

        /// <summary>
        /// Gets a flag indicating if the stop offset is editable.
        /// </summary>
        public bool CanMoveOffset
        {
            // The first and last stops sit at the gradient's ends, so their offsets cannot be
            // edited.
            get => Fill != null && StopIndex != 0 && StopIndex != Fill.Stops.Count - 1;
        }

        /// <summary>
        /// Gets or sets the zero-based index of the selected stop.
        /// </summary>
        public int StopIndex
        {
            get => stopIndex;
            set
            {
                // The colour, offset, commands and the gradient bar all depend on the selected
                // stop, so each is refreshed when it changes.
                if (stopIndex != value)
                {
                    stopIndex = value;
                    RaisePropertyChanged(nameof(StopIndex));
                    RaisePropertyChanged(nameof(Color));
                    RaisePropertyChanged(nameof(Offset));
                    RaisePropertyChanged(nameof(CanMoveOffset));
                    UpdateCommands();
                    GradientLine.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets a editor model for the gradient line.
        /// </summary>
        public GradientLineEditorModel GradientLine { get; }

        /// <summary>
        /// Selects a next gradient stop.
        /// </summary>
        [Command]
        public void SelectNextStop()
        {
            // The selection wraps: after the last stop it goes back to the first, and the
            // previous-stop command wraps the other way.
            StopIndex = StopIndex < Fill.Stops.Count - 1 ? StopIndex + 1 : 0;
        }

        /// <summary>
        /// Selects a previous gradient stop.
        /// </summary>
        [Command]
        public void SelectPreviousStop()
        {
            StopIndex = StopIndex > 0 ? StopIndex - 1 : Fill.Stops.Count - 1;
        }

        /// <summary>
        /// Deletes the current gradient stop.
        /// </summary>
        [Command]

        public void DeleteGradientStop()
        {
            if (DeleteGradientStopIsEnabled())
            {
                var newFill = Fill.GetTypedClone();
                // The stop is removed from a sealed clone. The selection moves back one place
                // before the new fill is assigned, so it never points past the end of the list.
                newFill.Stops.RemoveAt(stopIndex);
                newFill.Seal();
                if (StopIndex > 0)
                {
                    StopIndex -= 1;
                }
                Fill = newFill;
            }
        }

        /// <summary>
        /// Gets a flag indicating if a gradient stop could be deleted.
        /// </summary>
        /// <returns>True if a stop could be deleted, otherwise false.</returns>
        public bool DeleteGradientStopIsEnabled()
        {
            // At least two stops must always remain, and the end stops cannot be deleted.
            return Fill != null && Fill.Stops.Count > 2 && StopIndex != 0 && StopIndex != Fill.Stops.Count - 1;
        }

        /// <inheritdoc/>
        GradientFillBase IGradientFillEditorModel.Fill
        {
            get => Service.Fill as GradientFillBase;
            set => Service.Fill = value;
        }

        /// <summary>
        /// Adds a new gradient stop.
        /// </summary>
        [Command]
        public void AddGradientStop()
        {
            // When the last stop is selected, the new stop goes before it. Otherwise it goes after
            // the selected stop. Either way the index is at least 1, which assumes the fill has at
            // least two stops.
            int addedStopIndex = StopIndex == Fill.Stops.Count - 1 ? Fill.Stops.Count - 1 : StopIndex + 1;
            var stop1 = Fill.Stops[addedStopIndex - 1];
            var stop2 = Fill.Stops[addedStopIndex];
            // The new stop sits halfway between its neighbours; with offsets 0.2 and 0.6 it lands
            // at 0.4.
            double newOffset = (stop1.Offset + stop2.Offset) / 2;

            var color = FillUtilities.CalculateColor(stop1.Offset, stop2.Offset, newOffset, stop1.Color, stop2.Color);

            var newFill = Fill.GetTypedClone();
            newFill.Stops.Insert(addedStopIndex, new GradientFillStop(color, newOffset));
            newFill.Seal();
            Fill = newFill;

            StopIndex = addedStopIndex;
        }

        /// <inheritdoc/>
        public override void UpdateCore()
        {
            // The fill may have been replaced by one with fewer stops, so an out-of-range
            // selection falls back to the first stop.
            if (StopIndex > Fill.Stops.Count - 1)
            {
                StopIndex = 0;
            }

            base.UpdateCore();

            RaisePropertyChanged(nameof(Offset));
            RaisePropertyChanged(nameof(CanMoveOffset));
            UpdateCommands();

            GradientLine.Invalidate();
        }
    }

    /// <summary>
    /// Represents an editor model for gradient line.
    /// </summary>
    public sealed class GradientLineEditorModel : IDrawingControl
    {
        ChangeTracker changeTracker;

        private GradientFillBase editedFill;
        private int editedStop;
        private bool newStopCreated;

        private const double Radius = 10.0;

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="model">The editor model.</param>
        public GradientLineEditorModel(IContainer container, IGradientFillEditorModel model)
        {
            Container = container;
            ViewService = container.Resolve<IViewService>();
            Model = model;
        }

        /// <summary>
        /// Gets the container.
        /// </summary>
        public IContainer Container { get; }

        /// <summary>
        /// Gets the editor model.
        /// </summary>
        public IGradientFillEditorModel Model { get; }

        /// <inheritdoc/>
        public void SetBounds(Rectangle2D rectangle)
        {
            Bounds = rectangle;
        }

        private Rectangle2D Bounds { get; set; }

        /// <summary>
        /// Gets a gradient start point.
        /// </summary>
        public Vector2D GradientStartPoint => Bounds.LeftCenter + new Vector2D(20, 0);

        /// <summary>
        /// Gets a gradient end point.
        /// </summary>
        public Vector2D GradientEndPoint => Bounds.RightCenter - new Vector2D(20, 0);

        /// <summary>
        /// Gets a flag indicating the control is pressed.
        /// </summary>
        public bool IsPressed { get; private set; }

        /// <summary>
        /// Gets a flag indicating the control is moved.
        /// </summary>
        public bool IsMoved { get; private set; }

        /// <summary>
        /// Gets a flag indicating the pointer is over the control.
        /// </summary>
        public bool IsPointerOver { get; private set; }

        /// <summary>
        /// Gets a point where an operation starts.
        /// </summary>
        public Vector2D StartPosition { get; private set; }

        /// <summary>
        /// Gets a pointer position.
        /// </summary>
        public Vector2D Position { get; private set; }

        /// <summary>
        /// Gets the view service.
        /// </summary>
        public IViewService ViewService { get; }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        public DrawingViewModel ViewModel => ViewService.ViewModel;

        /// <summary>
        /// Gets the change tracker.
        /// </summary>
        public ChangeTracker ChangeTracker => changeTracker ??= Container.Resolve<ChangeTracker>();

        /// <summary>
        /// Occurs when control should be redrawn.
        /// </summary>
        public event EventHandler Invalidated;

        /// <inheritdoc/>
        public void PointerDown(MouseData data)
        {
            if (Model.Fill == null)
            {
                return;
            }

            IsPressed = true;
            IsMoved = false;

            StartPosition = data.Position;
            Position = data.Position;

            editedFill = Model.Fill;
            editedStop = HitTestStop(data.Position);

            newStopCreated = editedStop == -1;

            if (newStopCreated)
            {
                CreateNewStop(data.Position);
            }
        }

        /// <inheritdoc/>
        public void PointerMove(MouseData data)
        {
            Position = data.Position;

            if (IsPressed)
            {
                if (IsMoved == false)
                {
                    // A drag starts only after the pointer moves more than 25 pixels. End stops on
                    // the bar never drag; releasing the pointer on one counts as a click.
                    if ((StartPosition - data.Position).Length > 25 && editedStop != 0 && editedStop != editedFill.Stops.Count - 1)
                    {
                        IsMoved = true;
                        OnStartOperation();
                    }
                }

                if (IsMoved == true)
                {
                    OnProceedOperation();
                }
            }
        }

        /// <inheritdoc/>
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

        private void OnClick()
        {
            if (newStopCreated)
            {
                // A stop created on pointer down is committed only by a click. A drag commits it
                // through the operation's transaction.
                Model.Fill = editedFill;
            }
            Model.StopIndex = editedStop;
        }

        private void OnStartOperation()
        {
            this.ViewModel.DrawingView.StartContentManipulation();

            this.ChangeTracker.BeginTransaction();
            this.ChangeTracker.BeginOperation();
        }

        private void OnProceedOperation()
        {
            var newFill = editedFill.GetTypedClone();
            newFill.Stops[editedStop].Offset = FillUtilities.ClampOffset(Position, GradientStartPoint, GradientEndPoint, editedFill, editedStop);
            newFill.Seal();
            Model.Fill = newFill;
        }

        private void OnEndOperation()
        {
            Model.StopIndex = editedStop;

            this.ChangeTracker.EndOperation();
            this.ChangeTracker.CommitTransaction();

            this.ViewModel.DrawingView.EndContentManipulation();
        }

        /// <summary>
        /// Tests the point on hit to stop.
        /// </summary>
        /// <param name="point">A point to test.</param>
        /// <returns>The zero-based index of the stop, if any, included.</returns>
        public int HitTestStop(Vector2D point)
        {
            GradientFillBase fill = Model.Fill;

            if (fill != null)
            {
                var offset = FillUtilities.CalculateOffset(point, GradientStartPoint, GradientEndPoint);

                for (int i = 0; i < fill.Stops.Count; i++)
                {
                    var stop = fill.Stops[i];
                    {
                        // The hit test compares only the distance along the bar, scaled to pixels.
                        // The vertical position of the pointer is ignored.
                        if (Math.Abs((GradientEndPoint - GradientStartPoint).Length * (stop.Offset - offset)) < Radius)
                        {
                            return i;
                        }
                    }
                }
            }

            return -1;
        }

        /// <inheritdoc/>
        public void Draw(IDrawingContext context)
        {
            if (Model.Fill != null)
            {

                var fill = Model.Fill;

                var arrowSize = Radius;
                var startPoint = GradientStartPoint;
                var endPoint = GradientEndPoint;

                var gradientLineRectangle = Bounds.Inflate(-20);
                var gradientLinePattern = new MultiStepLinearFill();

                foreach(var stop in fill.Stops)
                {
                    gradientLinePattern.Stops.Add(new GradientFillStop(stop.Color, stop.Offset));
                }

                gradientLinePattern.StartPoint = new Vector2D(0, 0.5);
                gradientLinePattern.EndPoint = new Vector2D(1, 0.5);

                context.DrawRectangle(gradientLineRectangle.Location, gradientLineRectangle.Size, 0, gradientLinePattern, Pen.Black);

                foreach (var stop in fill.Stops)
                {
                    var location = startPoint + (endPoint - startPoint) * stop.Offset;
                    context.DrawEllipse(location - new Vector2D(arrowSize, arrowSize), new Vector2D(arrowSize * 2, arrowSize * 2), new SolidFill(stop.Color), Pen.Black);
                    context.DrawEllipse(location - new Vector2D(arrowSize + 1, arrowSize + 1), new Vector2D((arrowSize + 1) * 2, (arrowSize + 1) * 2), null, Pen.White);

                    if (fill.Stops.IndexOf(stop) == Model.StopIndex)
                    {
                        context.DrawEllipse(location - new Vector2D(arrowSize + 3, arrowSize + 3), new Vector2D((arrowSize + 3) * 2, (arrowSize + 3) * 2), null, Pen.Black);
                    }
                }
            }
        }

        internal void Invalidate()
        {
            Invalidated?.Invoke(this, EventArgs.Empty);
        }

        private void CreateNewStop(Vector2D point)
        {
            // The stop goes into a sealed clone, so the model's fill stays unchanged until a click
            // or a drag commits it.
            editedFill = editedFill.GetTypedClone();
            editedStop = FillUtilities.CreateNewStop(editedFill, point, GradientStartPoint, GradientEndPoint);
            editedFill.Seal();
        }
    }
}
