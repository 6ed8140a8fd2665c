/*
 * Defines what every port supplies: hit testing, mapping between points and ConnectionParameter
 * values, a direction for a parameter, and visitor dispatch. Each port records its owner, id and
 * port type, with the type defaulting to Master. An optional update action is stored and runs when
 * UpdateAsSlave is called, which Connector.UpdateSlave does for its slave port.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
    public abstract class ConnectionPort
    {
        private readonly Action<Connector> updateAction;

        public abstract bool HitTest(Vector2D point, double tolerance, IHitTestContext hitTestContext);

        public abstract ConnectionParameter GetParameter(Vector2D point);

        public abstract IEnumerable<ConnectionParameter> GetFullParameterList(int desiredListSize);

        public abstract Vector2D GetPoint(ConnectionParameter parameter);

        public abstract double GetDirection(ConnectionParameter parameter);

        public abstract void Visit(IPortVisitor visitor);

        public ConnectionPort(IConnectable owner, string id, Action<Connector> updateAction = null,
                              ConnectionPortType portType = ConnectionPortType.Master)
        {
            Owner = owner;
            Id = id;
            this.updateAction = updateAction;
            PortType = portType;
        }

        public IConnectable Owner { get; private set; }

        public ConnectionPortType PortType { get; private set; }

        public string Id { get; private set; }

        public void UpdateAsSlave(Connector connector)
        {
            // With no update action the call does nothing.
            if (updateAction != null)
                updateAction(connector);
        }
    }
}
