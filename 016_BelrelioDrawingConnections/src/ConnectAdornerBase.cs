/*
 * Base for adorners that sit on one connection port of an element. It keeps the port and an
 * optional parameter, and on each update it places itself at the port's point converted to view
 * coordinates, turns to the port's direction and mirrors the element's lock state.
 */
namespace Belrelio.Drawing.Connections
{

    public abstract class ConnectAdornerBase : PointAdornerBase
    {
        public ConnectAdornerBase(IContainer container, IDrawingElement element, ConnectionPort port)
            : base(container, element, "IsLocked", InvalidateMode.All)
        {
            Port = port;
        }

        /// <summary>
        /// Creates a new instance, incorporating a valid port parameter.
        /// </summary>
        /// <param name="container"></param>
        /// <param name="element"></param>
        /// <param name="port"></param>
        /// <param name="portParameter"></param>
        public ConnectAdornerBase(IContainer container, IDrawingElement element, ConnectionPort port, ConnectionParameter portParameter)
            : base(container, element, "IsLocked", InvalidateMode.All)
        {
            Port = port;
            PortParameter = portParameter;
        }

        public ConnectionPort Port { get; private set; }
        public ConnectionParameter PortParameter { get; private set; }

        protected override void UpdateCore()
        {
            Angle = GetAngleInternal();
            Point = View.ToView(GetPointInternal());
            IsLocked = Element.IsLocked;
        }

        /// <summary>
        /// Subclasses override these two methods to follow some point other than the fixed port
        /// position; UpdateCore and the connect logic both read them.
        /// </summary>
        protected virtual double GetAngleInternal()
        {
            return Port.GetDirection(PortParameter);
        }

        protected virtual Vector2D GetPointInternal()
        {
            return Port.GetPoint(PortParameter);
        }
    }
}
