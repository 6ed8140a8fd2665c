/*
 * Draws a rotated rectangular target marker over a RectangleFigurePort. Refresh copies the port's
 * bounds into Point, Size and Angle, converting location and size to view units. The created
 * element binds its width and height to Size.X and Size.Y, so the marker resizes when Size raises
 * its change.
 */
using System.Windows;
namespace Belrelio.Drawing.Connections {
    public class RectangleFigureConnectTargetAdorner : PointAdornerBase {
    

        #region Constructors

        public RectangleFigureConnectTargetAdorner(IContainer container, IDrawingElement element, RectangleFigurePort port)
            : base(container, element, "", InvalidateMode.Edit) {
            Port = port;
        }
        #endregion
        #region Public
        public RectangleFigurePort Port { get; private set;}
        #endregion
        #region PointAdornerBase overrides
        public override Style GetControlStyle() {
            return AdornerStyles.RectangleConnectTarget;
        }
        private Vector2D size;
        /// <summary>
        /// Width and height in view units. The notification fires only when the value changes, and
        /// it drives the Width and Height bindings.
        /// </summary>
        public Vector2D Size {
            get {
                return size;
            }
            protected set {
                if(size != value) {
                    size = value;
                    RaisePropertyChanged("Size");
                }
            }
        }

        protected override void UpdateProperties() {
            LogicalBounds bounds = Port.Bounds;
            // The marker is anchored at the bounds' location, and rotation comes from the bounds
            // as well.
            Point = View.ToView(bounds.Location);
            Size = View.SizeToView(bounds.Size);
            Angle = bounds.Rotation;
        }
        public override FrameworkElement CreateUIElement() {
            FrameworkElement result = base.CreateUIElement();
            BindingHelper.SetBinding(result, FrameworkElement.WidthProperty, "Size.X");
            BindingHelper.SetBinding(result, FrameworkElement.HeightProperty, "Size.Y");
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
