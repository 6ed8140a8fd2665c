/*
 * Implements IAutoConnectable by forwarding CreateConnection to the dispatched implementation,
 * passing along the key element.
 */
using Belrelio.Dispatch;
using Belrelio.Drawing;

namespace Belrelio.Drawing.Connections
{
    public class AutoConnectableApplicator : DispatchApplicator<IConnectable, IAutoConnectableImpementation>, IAutoConnectable
    {
        public IConnection CreateConnection()
        {
            return Implementation.CreateConnection(Key);
        }
    }
}
