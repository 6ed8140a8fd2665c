/*
 * Ports keyed by their Id, so they can be found or removed by name; KeyedCollection rejects
 * duplicate Ids.
 */
using System.Collections.ObjectModel;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    public class ConnectionPortCollection:KeyedCollection<string,ConnectionPort>
    {
        protected override string GetKeyForItem(ConnectionPort item)
        {
            return item.Id;
        }        
    }
}
