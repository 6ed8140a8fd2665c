/*
 * Base for diagram elements that connectors can attach to. The constructor creates the connector
 * collection with this element as its owner, while the port collection is built lazily: the first
 * read of Ports creates it and runs the RegisterPorts override, whose RegisterPort calls fill it.
 * During layout, the element pushes its position to each connector it masters. IsLayoutObstacle
 * selects which ignore kind the element reports to the layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    public abstract class Connectable : Element, IConnectable, ILayoutObstacle
    {
        public Connectable()
        {
            // Connectors are created eagerly and bound to this element. Ports, by contrast, wait
            // until first use.
            connectors = new ConnectorCollection(this);
        }

        #region Properties
        #region IsLayoutObstacle
        public static readonly AutomatedPropertyKey IsLayoutObstaclePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Defaults to true, so a new element reports itself as an obstacle until this is cleared.
        /// </summary>
        [AutomatedProperty(DefaultValue = true, IsNotNull=true)]
        [UpdateConnections]
        public Boolean IsLayoutObstacle
        {
            get
            {
                return (Boolean)base.GetValue(IsLayoutObstaclePropertyKey);
            }
            set
            {
                base.SetValue(IsLayoutObstaclePropertyKey, value);
            }
        }
        #endregion // IsLayoutObstacle

        #region Ports

        /// <summary>
        /// Stays null until the Ports getter first runs. After that it is never reset, so
        /// RegisterPorts runs once per instance.
        /// </summary>
        private ConnectionPortCollection ports = null;

        /// <summary>
        /// Gets the collection of ports.
        /// </summary>
        protected ConnectionPortCollection Ports
        {
            get
            {
                if (ports == null)
                {
                    // The field is assigned before RegisterPorts runs. RegisterPort calls made
                    // from inside the override then read Ports and get this same collection,
                    // instead of entering this branch again.
                    ports = new ConnectionPortCollection();
                    RegisterPorts();
                }
                return ports;
            }
        }

        /// <summary>
        /// When overridden in derived class, registers ports.
        /// </summary>
        protected virtual void RegisterPorts()
        { }

        /// <summary>
        /// Registers the specified port.
        /// </summary>
        /// <param name="port">A port to register.</param>
        protected void RegisterPort(ConnectionPort port)
        {
            // A port with an existing ID replaces the earlier one, so the last registration for an
            // ID wins. A derived class can therefore override a port its base registered.
            if (Ports.Contains(port.Id))
            {
                Ports.Remove(port.Id);
            }
            Ports.Add(port);
        }

        /// <summary>
        /// Registers simple connection port (custom location, no auto direction).
        /// </summary>
        /// <param name="id">An ID of port.</param>
        /// <param name="getPoint">A callback used to obtain port's location relative to this element.</param>
        /// <param name="getRotation">A callback used to obtain port's auto rotation (null if port is without contraint).</param>
        protected void RegisterPort(string id, Func<Vector2D> getPoint, Func<Double> getRotation)
        {
            if (Ports.Contains(id))
            {
                Ports.Remove(id);
            }
            // The port is built with this element as its owner and the Normal port type.
            // getRotation may be null for a port without a direction constraint.
            Ports.Add(new PointPort(this, id, getPoint, getRotation, null, ConnectionPortType.Normal));
        }

        public virtual IEnumerable<ConnectionPort> GetKnownPorts()
        {
            return Ports;
        }

        public virtual ConnectionPort GetPort(string portId)
        {
            // An unknown ID yields null rather than reaching the indexer.
            if (!Ports.Contains(portId))
            {
                return null;
            }
            return Ports[portId];
        }
        #endregion // Ports

        #region Connectors

        private ConnectorCollection connectors;

        [StoredProperty]
        public ConnectorCollection Connectors
        {
            get { return this.connectors; }
        }

        /// <summary>
        /// Explicit interface implementation that hands back the same collection instance as the
        /// public Connectors property.
        /// </summary>
        IList<Connector> IConnectable.Connectors
        {
            get { return connectors; }
        }
        #endregion // Connectors

        #endregion // Properties

        #region Overrides

        #region OnLayout
        protected internal override void OnLayout()
        {
            foreach (Connector connector in Connectors)
            {
                // Only connectors whose master end is this element are updated here. Connectors
                // mastered by another element are left to that element's layout pass.
                if (connector.Master == this)
                {
                    connector.UpdateSlave();
                }
            }
        }
        #endregion // OnLayout

        #region LayoutElementIgnoreKind
        public override LayoutElementIgnoreKind LayoutElementIgnoreKind
        {
            get
            {
                // true maps to FromOther and false maps to FromSelf, so with the default of true
                // the property returns FromOther.
                if (IsLayoutObstacle)
                {
                    return LayoutElementIgnoreKind.FromOther;
                }
                else
                {
                    return LayoutElementIgnoreKind.FromSelf;
                }
            }
        }
        #endregion // LayoutElementIgnoreKind

        #region LayoutElementGroupKind
        public override LayoutElementGroupKind LayoutElementGroupKind
        {
            get
            {
                return LayoutElementGroupKind.Connectable;
            }
        }
        #endregion // LayoutElementGroupKind
        #endregion // Overrides
    }
}
