/*
 * Drives editing of custom connection points on the primary selection. It owns the adorner that
 * handles direct hits on points, builds erase or move/create operations for other presses, and
 * keeps the selected point that the adorner, the operations and the commands share. While it is
 * switched on, it listens to selection and change-tracker events so the selected point is dropped
 * once it no longer belongs to the primary selection. Arrow keys nudge the selected point and
 * Delete removes it, each as its own transaction.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Provides tool for working with custom connection points.
    /// </summary>
    public class CustomPortTool : BasicTool
    {
        CustomPortAdorner adorner;
        CustomConnectionPoint selectedConnectionPoint;

        /// <summary>
        /// Create <see cref="CustomPortTool"/> with specified container.
        /// </summary>
        /// <param name="container">The container.</param>
        public CustomPortTool(IContainer container) : base(container)
        {
            // Both services are resolved once here; SwitchOn later subscribes to their events.
            SelectionService = container.Resolve<SelectionService>();
            ChangeTracker = container.Resolve<ChangeTracker>();
            adorner = new CustomPortAdorner(Container, this);
        }

        /// <summary>
        /// Gets the adorner that holds all adorners of the tool.
        /// </summary>
        protected override Adorner AdornerGroup
        {
            get { return adorner; }
        }

        /// <summary>
        /// Gets the selection service. 
        /// </summary>
        public SelectionService SelectionService { get; }

        /// <summary>
        /// Gets the change tracker.
        /// </summary>
        public ChangeTracker ChangeTracker { get; }

        /// <inheritdoc/>
        protected override Handle GetOperationHandle(MouseData data)
        {
            if (data.IsEraser)
            {
                return new EraseCustomPortOperation(Container, this);
            }
            else
            {
                // With a null point, the operation creates a new custom point at the press
                // position when it starts.
                return new MoveCustomPortOperation(Container, this, null);
            }
        }

        /// <summary>
        /// Gets or sets selected connection point.
        /// </summary>
        public CustomConnectionPoint SelectedConnectionPoint
        {
            get
            {
                return selectedConnectionPoint;
            }
            set
            {
                // Assigning the same value does nothing, so no command refresh or change
                // notification fires. A real change refreshes command availability, such as
                // DeletePointIsEnabled.
                if (selectedConnectionPoint != value)
                {
                    selectedConnectionPoint = value;
                    this.UpdateCommands();
                    RaisePropertyChanged(nameof(SelectedConnectionPoint));
                }
            }
        }

        /// <inheritdoc/>
        public override void SwitchOn()
        {
            base.SwitchOn();
            // Each session starts with no point selected.
            SelectedConnectionPoint = null;
            SelectionService.SelectionChanged += SelectionService_SelectionChanged;
            ChangeTracker.StateChanged += ChangeTracker_StateChanged;
        }

        private void ChangeTracker_StateChanged(object sender, EventArgs e)
        {
            // After any tracked change, the selected point may belong to an element that is no
            // longer the primary selection, so the selection is cleared.
            if (SelectedConnectionPoint != null && SelectedConnectionPoint.Owner != SelectionService.PrimarySelection)
            {
                SelectedConnectionPoint = null;
            }
        }

        /// <inheritdoc/>
        public override void SwitchOff()
        {
            base.SwitchOff();
            // These unsubscriptions pair with the subscriptions in SwitchOn, so the tool stops
            // reacting while it is off.
            SelectionService.SelectionChanged -= SelectionService_SelectionChanged;
            ChangeTracker.StateChanged -= ChangeTracker_StateChanged;
            SelectedConnectionPoint = null;
        }

        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            SelectedConnectionPoint = null;
        }

        /// <inheritdoc/>
        public override void DrawOverlay(IDrawingContext context)
        {
            if (SelectionService.PrimarySelection is ISupportCustomConnectionPoints e)
            {
                var b = Container.Resolve<ITransformer>(SelectionService.PrimarySelection).GetLogicalBounds();
                AdornerPainter.DrawBorder(context, ViewModel, b);
            }

            base.DrawOverlay(context);
        }

        /// <inheritdoc/>
        public override void KeyDown(KeyboardData data)
        {
            // The default nudge is 10 units; Shift gives a fine step of 1 and Ctrl gives 20, and
            // Shift wins when both are held. For example, Ctrl+Left shifts the point by (-20, 0).
            double step = 10;

            if (data.ShiftPressed)
            {
                step = 1;
            }
            else if (data.CtrlPressed)
            {
                step = 20;
            }

            double dx = 0;
            double dy = 0;
            switch (data.Key)
            {
                case Key.Up:
                    dy = -step;
                    data.Handled = true;
                    break;
                case Key.Down:
                    dy = step;
                    data.Handled = true;
                    break;
                case Key.Left:
                    dx = -step;
                    data.Handled = true;
                    break;
                case Key.Right:
                    dx = step;
                    data.Handled = true;
                    break;
                // Delete is marked handled even when no point is selected.
                case Key.Delete:
                    DeletePoint();
                    data.Handled = true;
                    break;
            }

            // Other keys leave dx and dy at 0, so nothing moves and the key stays unhandled.
            if (dx != 0 || dy != 0)
            {
                if (SelectedConnectionPoint != null)
                {
                    ChangeTracker.BeginTransaction();
                    var position = SelectedConnectionPoint.GetPoint() + new Vector2D(dx, dy);
                    // The shifted model point goes through CalculatePositionInBounds before it is
                    // stored, which is the same conversion the move operation uses while dragging.
                    SelectedConnectionPoint.Position = SelectedConnectionPoint.CalculatePositionInBounds(position);
                    ChangeTracker.CommitTransaction();
                }
            }
        }

        /// <summary>
        /// Delete current connection point.
        /// </summary>
        [Command]
        public void DeletePoint()
        {
            if (SelectedConnectionPoint != null)
            {
                ChangeTracker.BeginTransaction();
                (SelectionService.PrimarySelection as ISupportCustomConnectionPoints).CustomConnectionPoints.Remove(SelectedConnectionPoint);
                SelectedConnectionPoint = null;
                ChangeTracker.CommitTransaction();
            }
        }

        /// <summary>
        /// Check whether <see cref="DeletePoint"/> is available.
        /// </summary>
        /// <returns>True if DeletePoint is available, otherwise false.</returns>
        public bool DeletePointIsEnabled()
        {
            return SelectedConnectionPoint != null;
        }
    }
}
