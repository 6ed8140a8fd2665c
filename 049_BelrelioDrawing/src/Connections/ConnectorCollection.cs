namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Represents a collection of connectors, which are owned by an automated object.
    /// </summary>
    public class ConnectorCollection : AutomatedCollection<Connector>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectorCollection" /> class
        /// with a specified collection owner.
        /// </summary>
        /// <param name="owner">A connectors collection owner.</param>
        public ConnectorCollection(Automated owner)
            : base(owner)
        {
        }
    }
}
