/*
 * Pairs a port with a parameter. It gets its position and direction by asking that port with that
 * parameter. Both are set only by the constructor.
 */
using Belrelio;

namespace Belrelio.Drawing.Connections
{
    public sealed class ConnectionPoint
    {
        public ConnectionPoint(ConnectionPort port, ConnectionParameter parameter)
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
