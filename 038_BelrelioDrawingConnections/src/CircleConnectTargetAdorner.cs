/*
 * Draws a circular connect-target marker over a CirclePort, kept centered on the port and sized to
 * its diameter in view units. UpdateProperties converts the port's center and radius into Point
 * and Diameter. The created element binds its width and height to Diameter, so the marker follows
 * the port's size on each refresh.
 */
using System.Windows;
namespace Belrelio.Drawing.Connections {
    public class CircleConnectTargetAdorner : PointAdornerBase {
        #region Constructors

        public CircleConnectTargetAdorner(IContainer container, IDrawingElement element, CirclePort port)
            : base(container, element, "", InvalidateMode.Edit) {
            Port = port;
        }
        #endregion
        #region Public
        public  CirclePort Port { get; private set;}
        #endregion
        #region PointAdornerBase overrides
        public override Style GetControlStyle() {
            return AdornerStyles.CircleConnectTarget;
        }
        private double diameter;
        /// <summary>
        /// Raises the change notification only when the value differs, and that notification drives
        /// the Width and Height bindings. Example: a port radius of 5 gives SizeToView(10).
        /// </summary>
        public double Diameter {
            get {
                return diameter;
            }
            protected set {
                if(diameter != value) {
                    diameter = value;
                    RaisePropertyChanged("Diameter");
                }
            }
        }

        protected override void UpdateProperties() {
            Point = View.ToView(Port.Center);
            Diameter = View.SizeToView(Port.Radius * 2);
        }
        public override FrameworkElement CreateUIElement() {
            FrameworkElement result = base.CreateUIElement();
            BindingHelper.SetBinding(result, FrameworkElement.WidthProperty, "Diameter");
            BindingHelper.SetBinding(result, FrameworkElement.HeightProperty, "Diameter");
            // Tag holds the port so the visual can be mapped back to it. Template and layout are
            // applied before the element is returned.
            result.Tag = Port;
            result.OnApplyTemplate();
            result.UpdateLayout();
            return result;
        }
        #endregion
    }
}
