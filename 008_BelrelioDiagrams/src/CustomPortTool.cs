/*
 * Tool for editing the custom connection points of the selected element. It owns the adorner that
 * hit-tests and draws the points, and it builds an erase or a move operation for presses. It keeps
 * one selected point, which the arrow keys nudge and Delete removes, each change in its own
 * change-tracker transaction. The selection is reset when the tool is switched on or off, when the
 * selection changes, and when a tracked change leaves the selected point owned by an element other
 * than the primary selection.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    public class CustomPortTool : BasicTool
    {
        public CustomPortTool(IContainer container)
            : base(container)
        {
            this.SelectionService = container.Resolve<SelectionService>();
            this.ChangeTracker = container.Resolve<ChangeTracker>();
            // The adorner gets this tool so it can read and set SelectedConnectionPoint.
            this.adorner = new CustomPortAdorner(this.Container, this);
        }

        public SelectionService SelectionService { get; }
        public ChangeTracker ChangeTracker { get; }

        protected override Adorner AdornerGroup => this.adorner;

        protected override Handle GetOperationHandle(MouseData data)
        {
            if (data.IsEraser)
            {
                return new EraseCustomPortOperation(this.Container, this);
            }
            // A non-eraser press gets a move operation with no point, which creates a new point
            // where the press starts.
            return new MoveCustomPortOperation(this.Container, this, null);
        }

        private CustomConnectionPoint selectedConnectionPoint;
        public CustomConnectionPoint SelectedConnectionPoint
        {
            get
            {
                return this.selectedConnectionPoint;
            }
            set
            {
                // Assigning the same value does nothing; a real change calls UpdateCommands before
                // raising the notification.
                if (this.selectedConnectionPoint != value)
                {
                    this.selectedConnectionPoint = value;
                    this.UpdateCommands();
                    this.RaisePropertyChanged(nameof(this.SelectedConnectionPoint));
                }
            }
        }
        private CustomPortAdorner adorner;

        public override void SwitchOn()
        {
            base.SwitchOn();
            // The tool always starts with no point selected.
            this.SelectedConnectionPoint = null;
            // Both handlers are removed again in SwitchOff, so repeated switching does not stack
            // subscriptions.
            this.SelectionService.SelectionChanged += this.SelectionService_SelectionChanged;
            this.ChangeTracker.StateChanged += this.ChangeTracker_StateChanged;
        }

        private void ChangeTracker_StateChanged(object sender, EventArgs e)
        {
            // After a tracked change, drops the selection if the selected point no longer belongs
            // to the primary selection.
            if (this.SelectedConnectionPoint != null && this.SelectedConnectionPoint.Owner != this.SelectionService.PrimarySelection)
            {
                this.SelectedConnectionPoint = null;
            }
        }

        public override void SwitchOff()
        {
            base.SwitchOff();
            this.SelectionService.SelectionChanged -= this.SelectionService_SelectionChanged;
            this.ChangeTracker.StateChanged -= this.ChangeTracker_StateChanged;
            this.SelectedConnectionPoint = null;
        }

        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            this.SelectedConnectionPoint = null;
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            if (this.SelectionService.PrimarySelection is ISupportCustomConnectionPoints)
            {
                // A border around the selected element's logical bounds marks the element being
                // edited.
                LogicalBounds bounds = this.Container.Resolve<ITransformer>(this.SelectionService.PrimarySelection).GetLogicalBounds();
                AdornerPainter.DrawBorder(context, this.ViewModel, bounds);
            }

            base.DrawOverlay(context);
        }

        public override void KeyDown(KeyboardData data)
        {
            // Nudge step is 10 by default, 1 with Shift and 20 with Ctrl; Shift wins when both are
            // held.
            double step = 10;
            if (data.ShiftPressed)
                step = 1;
            else if (data.CtrlPressed)
                step = 20;

            double deltaX = 0;
            double deltaY = 0;
            switch ((Key)data.Key)
            {
                case Key.Up:
                    deltaY = -step;
                    data.Handled = true;
                    break;
                case Key.Down:
                    deltaY = step;
                    data.Handled = true;
                    break;
                case Key.Left:
                    deltaX = -step;
                    data.Handled = true;
                    break;
                case Key.Right:
                    deltaX = step;
                    data.Handled = true;
                    break;
                // Delete is marked handled even when no point is selected.
                case Key.Delete:
                    this.DeletePoint();
                    data.Handled = true;
                    break;
            }

            // Only the arrow keys give a non-zero delta; Ctrl+Left gives (-20, 0).
            if (deltaX != 0 || deltaY != 0)
            {
                if (this.SelectedConnectionPoint != null)
                {
                    // Each key press is its own transaction.
                    this.ChangeTracker.BeginTransaction();
                    Vector2D newPoint = this.SelectedConnectionPoint.GetPoint() + new Vector2D(deltaX, deltaY);
                    // The nudged absolute point is converted back into the point's stored Position
                    // form by CalculatePositionInBounds.
                    this.SelectedConnectionPoint.Position = this.SelectedConnectionPoint.CalculatePositionInBounds(newPoint);
                    this.ChangeTracker.CommitTransaction();
                }
            }            
        }

        [Command]
        public void DeletePoint()
        {
            if (this.SelectedConnectionPoint != null)
            {
                this.ChangeTracker.BeginTransaction();
                (this.SelectionService.PrimarySelection as ISupportCustomConnectionPoints).CustomConnectionPoints.Remove(this.SelectedConnectionPoint);
                // Cleared inside the transaction so the tool does not hold a removed point.
                this.SelectedConnectionPoint = null;
                this.ChangeTracker.CommitTransaction();
            }
        }

        /// <summary>
        /// Companion of DeletePoint; true only while a point is selected.
        /// </summary>
        public bool DeletePointIsEnabled()
        {
            return this.SelectedConnectionPoint != null;
        }
    }
}
