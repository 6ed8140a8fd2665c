/*
 * Records one connection from a master block's port to a slave block's port, keeping both the live
 * ports and the stored owners, port ids and master parameter. The public setters work only between
 * BeginDeserialization and EndDeserialization. EndDeserialization then resolves the ports from the
 * stored ids and marks the connection as connected, or detaches the connector when an end is
 * missing. Geometry queries go to the master port, and UpdateSlave hands the connector to the
 * slave port's update action.
 */
using System;
using System.Linq;
using Belrelio.Serialization;

namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// A class to store information about connections between diagram blocks.
    /// </summary>
    [StoredClass("Connections.Connector")]
    public sealed class Connector : ISupportDeserialization
    {
        private IConnectable master;
        private string masterPortId;
        private ConnectionParameter masterPortParameter;
        private IConnectable slave;
        private string slavePortId;
        /// <summary>
        /// True only between BeginDeserialization and EndDeserialization; it gates every setter and
        /// suppresses UpdateSlave.
        /// </summary>
        private bool isDeserialization;

        public Connector()
        {
        }

        /// <summary>
        /// Copies the owner and id from each port so that the stored properties match the live
        /// ports; only the master side keeps a parameter.
        /// </summary>
        internal Connector(ConnectionPort masterPort, ConnectionPort slavePort, ConnectionParameter masterPortParameter)
        {
            MasterPort = masterPort;
            master = masterPort.Owner;
            masterPortId = masterPort.Id;
            this.masterPortParameter = masterPortParameter;
            SlavePort = slavePort;
            slave = slavePort.Owner;
            slavePortId = slavePort.Id;
        }

        /// <summary>
        /// Gets or sets a block which passes its value via this connection.
        /// </summary>
        [StoredProperty(PropertyStoreMode.BackLink)]
        public IConnectable Master
        {
            get { return master; }
            set
            {
                CheckAccess();
                master = value;
            }
        }

        /// <summary>
        /// Gets or sets a master block's port id.
        /// </summary>
        [StoredProperty]
        public string MasterPortId
        {
            get { return masterPortId; }
            set
            {
                CheckAccess();
                masterPortId = value;
            }
        }

        /// <summary>
        /// Gets or sets a master block's port parameter.
        /// </summary>
        [StoredProperty]
        public ConnectionParameter MasterPortParameter
        {
            get { return masterPortParameter; }
            set
            {
                CheckAccess();
                masterPortParameter = value;
            }
        }

        /// <summary>
        /// Gets or sets a block which accepts the master's value.
        /// </summary>
        [StoredProperty(PropertyStoreMode.BackLink)]
        public IConnectable Slave
        {
            get { return slave; }
            set
            {
                CheckAccess();
                slave = value;
            }
        }

        /// <summary>
        /// Gets or sets a slave block's port id.
        /// </summary>
        [StoredProperty]
        public string SlavePortId
        {
            get { return slavePortId; }
            set
            {
                CheckAccess();
                slavePortId = value;
            }
        }

        /// <summary>
        /// Gets the connection's master port.
        /// </summary>
        public ConnectionPort MasterPort { get; private set; }

        /// <summary>
        /// Gets the connection's slave port.
        /// </summary>
        public ConnectionPort SlavePort { get; private set; }

        private void CheckAccess()
        {
            // Outside deserialization every setter throws InvalidOperationException, so the stored
            // endpoints are fixed once deserialization has ended.
            if (!isDeserialization)
                throw new InvalidOperationException();
        }

        public Vector2D GetMasterPoint()
        {
            // Needs MasterPort to be set, either by the internal constructor or by an
            // EndDeserialization that found both ends; a connector dropped there has no port.
            return MasterPort.GetPoint(MasterPortParameter);
        }

        public double GetMasterDirection()
        {
            return MasterPort.GetDirection(MasterPortParameter);
        }

        public bool IsConnected { get; internal set; }

        public void UpdateSlave()
        {
            // Skipped while deserializing, since SlavePort is only resolved in EndDeserialization.
            if (!isDeserialization)
                SlavePort.UpdateAsSlave(this);
        }

        void ISupportDeserialization.BeginDeserialization()
        {
            isDeserialization = true;
        }

        void ISupportDeserialization.EndDeserialization()
        {
            if (Master != null && Slave != null)
            {
                // Ports are looked up by their stored ids. An id the owner no longer knows falls
                // back to the owner's first known port, and to null if the owner has none.
                MasterPort = Master.GetPort(MasterPortId);
                SlavePort = Slave.GetPort(SlavePortId);
                if (MasterPort == null)
                {
                    MasterPort = Master.GetKnownPorts().FirstOrDefault();
                }
                if (SlavePort == null)
                {
                    SlavePort = Slave.GetKnownPorts().FirstOrDefault();
                }
                IsConnected = true;
            }
            else
            {
                // With an end missing, the connector is removed from the Connectors of whichever
                // end is present, and IsConnected stays unset.
                if (Master != null)
                {
                    Master.Connectors.Remove(this);
                }
                if (Slave != null)
                {
                    Slave.Connectors.Remove(this);
                }
            }

            // Cleared last, so the setters are locked again and UpdateSlave works after loading.
            isDeserialization = false;
        }
    }
}
