/*
 * Collection of Connector items that belongs to an owning Automated object, which is handed to the
 * base collection.
 */
namespace Belrelio.Drawing.Connections
{
    public class ConnectorCollection : AutomatedCollection<Connector>
    {
        public ConnectorCollection(Automated owner)
            : base(owner)
        {
            
        }
    }
}
