/*
 * Shows a line-segment connect target for a LinePort. The start is stored as Point and the end as
 * an offset from that start, both in view coordinates, so the visual can draw the segment from
 * Point.
 */
using Belrelio.Drawing.Visual;

namespace Belrelio.Drawing.Connections
{
    public class LineConnectTargetAdorner : PointAdornerBase
    {
        private Vector2D point2;

        public LineConnectTargetAdorner(IContainer container, IDrawingElement element, LinePort port) 
            : base(container, element, ToolStyles.DesignerComponent, InvalidateMode.Content)
        {
            Port = port;
        }

        public LinePort Port { get; private set; }

        public Vector2D Point2
        {
            get { return point2; }
            protected set
            {
                if (point2 != value)
                {
                    point2 = value;
                    RaisePropertyChanged("Point2");
                }
            }
        }

        protected override void UpdateCore()
        {
            Point = View.ToView(Port.StartPoint);
            // Point2 is relative to Point: a view-space start of (10,10) and end of (40,30) give
            // (30,20).
            Point2 = View.ToView(Port.EndPoint) - View.ToView(Port.StartPoint);
        }

        public override string GetStyle()
        {
            return "LineConnectTarget";
        }
    }
}
