/*
 * Serves IAutoConnectable.CreateConnection by passing the applicator's Key to the dispatched
 * implementation.
 */
using Belrelio.Dispatch;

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
