/*
 * Shows an ellipse-shaped connect target for an EllipsePort. UpdateCore reads the port's rotated
 * bounds once and maps their location and size into view space. The rotation is copied across as
 * Angle, and the Diameter setter notifies only when the value actually changes.
 */
using Belrelio.Drawing.Visual;

namespace Belrelio.Drawing.Connections
{
    public class EllipseConnectTargetAdorner : PointAdornerBase
    {
        private Vector2D diameter;

        public EllipseConnectTargetAdorner(IContainer container, IDrawingElement element, EllipsePort port) 
            : base(container, element, ToolStyles.DesignerComponent, InvalidateMode.Content)
        {
            Port = port;
        }

        public EllipsePort Port { get; private set; }

        public Vector2D Diameter
        {
            get { return diameter; }
            set
            {
                if (diameter != value)
                {
                    diameter = value;
                    RaisePropertyChanged("Diameter");
                }
            }
        }

        protected override void UpdateCore()
        {
            // Bounds are read once so that location, size and rotation all come from the same
            // snapshot of the port.
            var bounds = Port.Bounds;
            Point = View.ToView(bounds.Location);
            Diameter = View.SizeToView(bounds.Size);
            // Angle is taken straight from the bounds, without any view conversion.
            Angle = bounds.Rotation;
        }

        public override string GetStyle()
        {
            return "EllipseConnectTarget";
        }
    }
}
