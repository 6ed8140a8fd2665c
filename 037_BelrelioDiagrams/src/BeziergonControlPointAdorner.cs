/*
 * A handle for one Bezier control point of a beziergon vertex. While active, it listens to the
 * vertex's PropertyChanged and recomputes ControlPointDisplacement. That value is the negated
 * control point offset, converted to view size, and it is bound to the control's Point2Property.
 * On mouse down, it resets the beziergon's transform before the base drag starts.
 */
using System.Windows;
using System.Windows.Controls;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class BeziergonControlPointAdorner : PointAdorner
    {
        private readonly BeziergonPoint beziergonPoint;
        private readonly BeziergonControlPointKind kind;
        /// <summary>
        /// This is stored so that the setter can raise a change event only when the value really
        /// changes.
        /// </summary>
        private Vector2D controlPointDisplacement;

        public Vector2D ControlPointDisplacement
        {
            get { return controlPointDisplacement; }
            set
            {
                if (controlPointDisplacement != value)
                {
                    controlPointDisplacement = value;
                    RaisePropertyChanged("ControlPointDisplacement");
                }
            }
        }

        protected override void UpdateProperties()
        {
            base.UpdateProperties();

            // The displacement is negated and scaled to view size, and the bound control reads it
            // as Point2.
            ControlPointDisplacement = View.SizeToView(-beziergonPoint.GetControlPointDisplacement(kind));
        }

        public override Style GetControlStyle()
        {
            return AdornerStyles.CurvedPointManipulator;
        }

        public override FrameworkElement CreateUIElement()
        {
            FrameworkElement result = base.CreateUIElement();

            // This binding ties the control's second point to the displacement, so it updates when
            // PropertyChanged is raised.
            BindingHelper.SetBinding(result, AdornerControl.Point2Property, "ControlPointDisplacement");

            return result;
        }

        private static Vector2D GetPoint(Beziergon beziergon, BeziergonPoint beziergonPoint, BeziergonControlPointKind kind)
        {
            return beziergon.Transform.Apply(beziergonPoint.GetControlPoint(kind));
        }

        private static void SetPoint(BeziergonPoint beziergonPoint, BeziergonControlPointKind kind, Vector2D controlPoint)
        {
            beziergonPoint.ChangeDisplacement(kind, controlPoint - beziergonPoint.Position);
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            // The subscription is paired with the removal in OnDeactivate. Without that removal,
            // an inactive adorner would keep reacting to vertex changes.
            beziergonPoint.PropertyChanged += BeziergonBasePointAdorner_PropertyChanged;
        }

        protected override void OnDeactivate()
        {
            beziergonPoint.PropertyChanged -= BeziergonBasePointAdorner_PropertyChanged;

            base.OnDeactivate();
        }

        private void BeziergonBasePointAdorner_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateProperties();
        }

        public override void MouseDown(MouseData data)
        {
            (Element as Beziergon).ResetTransform();

            base.MouseDown(data);
        }
    }
}
