/*
 * Handle for one numbered point of a beziergon whose selection lives in a shared group's
 * SelectedSet, so every point handle reads and changes the same set. Mouse down, move and up are
 * passed to the group's Tool as PointMoveStart, PointMoveProgress and PointMoveEnd, and the
 * adorner itself decides only the selection. While active, it listens to its point's property
 * changes and refreshes its own state.
 */
namespace Belrelio.Diagrams
{
    using System.ComponentModel;

    using Drawing;

    public class BeziergonBasePointAdorner : PointAdorner
    {
        private const double MouseDelta = 5;

        private readonly BeziergonAdornerGroup adornerGroup;

        private readonly BeziergonPoint beziergonPoint;

        private readonly int index;

        private Vector2D startMousePosition;

        public override System.Windows.Style GetControlStyle()
        {
            return AdornerStyles.BeziergonPoint;
        }

        /// <summary>
        /// The value is computed on each read from the shared set, so it can change without this
        /// adorner being told; UpdateState raises the notification that the IsHighlighted binding
        /// depends on.
        /// </summary>
        public bool IsSelected => this.adornerGroup.SelectedSet.Contains(this.index);

        public void UpdateState()
        {
            this.RaisePropertyChanged("IsSelected");
        }

        protected override void UpdateProperties()
        {
            base.UpdateProperties();
            // Lock state is copied from the element because the IsLocked binding reads it from the
            // adorner.
            this.IsLocked = this.Element.IsLocked;
            this.UpdateState();
        }

        public override System.Windows.FrameworkElement CreateUIElement()
        {
            var uiElement = base.CreateUIElement();
            // The binding paths refer to this adorner's own IsSelected and IsLocked properties.
            uiElement.SetBinding(AdornerControl.IsHighlightedProperty, "IsSelected");
            uiElement.SetBinding(AdornerControl.IsLockedProperty, "IsLocked");
            return uiElement;
        }

        public override void MouseDown(MouseData data)
        {
            (this.Element as Beziergon).ResetTransform();
            base.MouseDown(data);

            this.adornerGroup.Tool.PointMoveStart(data, this.index);
            // Pressing an already selected point keeps the selection, so a group can be dragged.
            // Whether to narrow the selection to it is decided on mouse up.
            if (this.adornerGroup.SelectedSet.Contains(this.index))
            {
                this.startMousePosition = data.Position;
                return;
            }

            // A press on an unselected point selects it at once, with the shift state passed
            // through to SelectPoint.
            this.adornerGroup.SelectPoint(this.index, data.ShiftPressed);
            this.UpdateState();
        }

        public override void MouseMove(MouseData data)
        {
            this.adornerGroup.Tool.PointMoveProgress(data);
        }

        public override void MouseUp(MouseData data)
        {
            base.MouseUp(data);
            this.adornerGroup.Tool.PointMoveEnd();
            if (this.adornerGroup.SelectedSet.Contains(this.index))
            {

                // With MouseDelta at 5, a release 3 units from the press counts as a click and
                // narrows the selection, while a release 12 units away counts as a drag and leaves
                // the selection alone.
                double delta = (this.startMousePosition - data.Position).Length;
                // Only a click without a real drag narrows the selection to an already selected point
                // (with shift, the selection stays as it is).
                if (!(delta < MouseDelta))
                {
                    return;
                }

                this.adornerGroup.SelectPoint(this.index, data.ShiftPressed);
                this.UpdateState();
            }
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // This is paired with the removal in OnDeactivate, so an inactive adorner no longer
            // refreshes when its point changes.
            this.beziergonPoint.PropertyChanged += this.BeziergonBasePointAdorner_PropertyChanged;
        }

        protected override void OnDeactivate()
        {
            this.beziergonPoint.PropertyChanged -= this.BeziergonBasePointAdorner_PropertyChanged;
            base.OnDeactivate();
        }

        private void BeziergonBasePointAdorner_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.UpdateProperties();
        }
    }
}
