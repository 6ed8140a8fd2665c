/*
 * Gives a line element two named ports, start and end, through which connectors move its
 * endpoints. RegisterPorts creates the ports. Each port reports its point and, when updated,
 * copies the connector's master point into that end and then calls the OnUpdatePort hook.
 */
using Belrelio.Drawing.Connections;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Бызовый класс соединений
    /// </summary>
    public abstract class ConnectionBase : LineElementBase, IConnection
    {
        private const string startPortName = "start";
        private const string endPortName = "end";

        private ConnectionPort startPort;
        public ConnectionPort StartPort
        {
            get 
            {
                // The port is looked up by name once and then cached, so the name must match the
                // one RegisterPorts used.
                if (startPort == null) 
                    startPort = Ports[startPortName];
                return startPort; 
            }
        }

        private ConnectionPort endPort;
        public ConnectionPort EndPort
        {
            get 
            {
                if (endPort == null) endPort = Ports[endPortName];
                return endPort; 
            }
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();

              RegisterPort(new PointPort(this, startPortName, () => StartPoint, ()=>0,OnUpdateStartPort));
              RegisterPort(new PointPort(this, endPortName, () => EndPoint, ()=>0,OnUpdateEndPort));
        }

        private void OnUpdateStartPort(Connector c)
        {
            var p = c.GetMasterPoint();
            // Moves of 1e-9 or less are ignored, so an unchanged position neither reassigns
            // StartPoint nor fires OnUpdatePort.
            if ((p - StartPoint).Length > 1e-9)
            {
                StartPoint = p;
                OnUpdatePort();
            }
        }

        private void OnUpdateEndPort(Connector c)
        {
            var p = c.GetMasterPoint();
            if ((p - EndPoint).Length > 1e-9)
            {
                EndPoint = p;
                OnUpdatePort();
            }
        }

        /// <summary>
        /// Empty hook that runs after either endpoint has moved to follow a connector.
        /// </summary>
        protected virtual void OnUpdatePort()
        {

        }
    }
}
