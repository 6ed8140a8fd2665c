/*
 * Shows a connect target around an EllipseFigurePort by using the port's bounding box. Location
 * and size are mapped to view space and the rotation is carried as Angle, under the
 * "RectangleConnectTarget" style key.
 */
using Belrelio.Drawing.Visual;

namespace Belrelio.Drawing.Connections
{
    public class EllipseFigureConnectTargetAdorner : PointAdornerBase
    {
        private Vector2D size;

        public EllipseFigureConnectTargetAdorner(IContainer container, IDrawingElement element, EllipseFigurePort port) 
            : base(container, element, ToolStyles.DesignerComponent, InvalidateMode.Content)
        {
            Port = port;
        }

        public EllipseFigurePort Port { get; private set; }

        public Vector2D Size
        {
            get { return size; }
            protected set
            {
                // Setting an equal size raises no Size notification.
                if (size != value)
                {
                    size = value;
                    RaisePropertyChanged("Size");
                }
            }
        }

        protected override void UpdateCore()
        {
            // The cast makes this read the Bounds member as declared on FigurePort.
            var bounds = ((FigurePort) Port).Bounds;
            Point = View.ToView(bounds.Location);
            Size = View.SizeToView(bounds.Size);
            Angle = bounds.Rotation;
        }

        public override string GetStyle()
        {
            return "RectangleConnectTarget";
        }
    }
}
