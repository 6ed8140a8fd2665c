/*
 * Shows a rectangular connect target for a RectangleFigurePort. Each update maps the port's bounds
 * to a view-space location and size and carries its rotation as Angle. Listeners are notified of
 * Size only when it changes.
 */
using Belrelio.Drawing.Visual;

namespace Belrelio.Drawing.Connections
{
    public class RectangleFigureConnectTargetAdorner : PointAdornerBase
    {
        private Vector2D size;

        public RectangleFigureConnectTargetAdorner(IContainer container, IDrawingElement element, RectangleFigurePort port) 
            : base(container, element, ToolStyles.DesignerComponent, InvalidateMode.Content)
        {
            Port = port;
        }

        public RectangleFigurePort Port { get; private set; }

        public Vector2D Size
        {
            get { return size; }
            protected set
            {
                if (size != value)
                {
                    size = value;
                    RaisePropertyChanged("Size");
                }
            }
        }

        protected override void UpdateCore()
        {
            // The cast reads Bounds as declared on FigurePort; rotation stays in model terms while
            // location and size are converted.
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
