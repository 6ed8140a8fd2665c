/*
 * Draws a rotated elliptical target marker over an EllipsePort. On refresh, the port's bounds are
 * copied in: location to Point, size to Diameter in view units, and rotation to Angle. The element
 * binds its width and height to Diameter's X and Y, so the marker resizes whenever Diameter raises
 * its change.
 */
using System.Windows;
namespace Belrelio.Drawing.Connections {
    public class EllipseConnectTargetAdorner : PointAdornerBase {
    
        #region Constructors

        public EllipseConnectTargetAdorner(IContainer container, IDrawingElement element, EllipsePort port)
            : base(container, element, "", InvalidateMode.Edit) {
            Port = port;
        }
        #endregion
        #region Public
        public EllipsePort Port { get; private set;}
        #endregion
        #region PointAdornerBase overrides
        public override Style GetControlStyle() {
            return AdornerStyles.EllipseConnectTarget;
        }
        private Vector2D diameter;
        /// <summary>
        /// X and Y hold the width and height in view units. Notification is raised only when the
        /// value actually changes.
        /// </summary>
        public Vector2D Diameter {
            get {
                return diameter;
            }
            set {
                if(diameter != value) {
                    diameter = value;
                    RaisePropertyChanged("Diameter");
                }
            }
        }

        protected override void UpdateProperties() {
            LogicalBounds bounds = Port.Bounds;
            // The marker is placed at the bounds' location rather than at their center.
            Point = View.ToView(bounds.Location);
            Diameter = View.SizeToView(bounds.Size);
            Angle = bounds.Rotation;
        }
        public override FrameworkElement CreateUIElement() {
            FrameworkElement result = base.CreateUIElement();
            BindingHelper.SetBinding(result, FrameworkElement.WidthProperty, "Diameter.X");
            BindingHelper.SetBinding(result, FrameworkElement.HeightProperty, "Diameter.Y");
            // Tag holds the port so the visual can be mapped back to it, and template and layout
            // are applied before returning.
            result.Tag = Port;
            result.OnApplyTemplate();
            result.UpdateLayout();
            return result;
        }
        #endregion
    }
}
