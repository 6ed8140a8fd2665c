/*
 * Maps a connection port to its matching target adorner by double dispatch. GetAdorner calls
 * port.Visit, the port calls back the Visit overload for its own type, and that overload stores
 * the adorner in a field. The builder is reused for every port of one element, so GetAdorner
 * clears the field first.
 */
namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Represents a class that creates a <see cref="ConnectTargetAdorner"/>.
    /// </summary>
    public class ConnectionPortAdornerBuilder : IPortVisitor
    {
        private IContainer container;
        private IDrawingElement element;

        private Adorner adorner;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="container"></param>
        /// <param name="element"></param>
        public ConnectionPortAdornerBuilder(IContainer container, IDrawingElement element)
        {
            this.container = container;
            this.element = element;
        }

        public Adorner GetAdorner(ConnectionPort port)
        {
            adorner = null;
            port.Visit(this);

            // The port is stored in Tag so that ConnectTargetsManager can find the adorner for a
            // port it hits.
            adorner.Tag = port;
            return adorner;
        }

        void IPortVisitor.Visit(PointPort port)
        {
            adorner = new ConnectTargetAdorner(container, element, port);
        }

        void IPortVisitor.Visit(CirclePort port)
        {
            adorner = new CircleConnectTargetAdorner(container, element, port);
        }

        void IPortVisitor.Visit(LinePort port)
        {
            adorner = new LineConnectTargetAdorner(container, element, port);
        }

        public void Visit(EllipsePort port)
        {
            adorner = new EllipseConnectTargetAdorner(container, element, port);
        }

        void IPortVisitor.Visit(RectangleFigurePort port)
        {
            adorner = new RectangleFigureConnectTargetAdorner(container, element, port);
        }

        public void Visit(EllipseFigurePort port)
        {
            adorner = new EllipseFigureConnectTargetAdorner(container, element, port);
        }

        /// <summary>
        /// Port types without an overload produce no adorner.
        /// </summary>
        void IPortVisitor.VisitUnknown(ConnectionPort port)
        {
        }
    }
}
