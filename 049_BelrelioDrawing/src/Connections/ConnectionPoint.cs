/*
 * Pairs a port with a parameter and asks that port for the point and direction. The parameter
 * defaults to null, which PointPort and FigurePort accept, while circle, ellipse and line ports
 * throw ArgumentException.
 */
namespace Belrelio.Drawing.Connections
{
    public sealed class ConnectionPoint
    {
        public ConnectionPoint(ConnectionPort port, ConnectionParameter parameter = null)
        {
            Port = port;
            Parameter = parameter;
        }

        public ConnectionPort Port { get; private set; }

        public ConnectionParameter Parameter { get; private set; }

        public Vector2D GetPoint()
        {
            return Port.GetPoint(Parameter);
        }

        public double GetDirection()
        {
            return Port.GetDirection(Parameter);
        }
    }
}
