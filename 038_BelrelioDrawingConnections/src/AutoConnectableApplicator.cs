/*
 * Exposes IAutoConnectable for a dispatched connectable: CreateConnection hands the applicator's
 * Key to the resolved implementation and returns the connection it builds.
 */
using Belrelio.ComponentModel;
using Belrelio.Dispatch;

namespace Belrelio.Drawing.Connections {
    [ExcludeDocumentation]
    public class AutoConnectableApplicator : DispatchApplicator<IConnectable, IAutoConnectableImpementation>, IAutoConnectable {
        public IConnection CreateConnection() {
            return Implementation.CreateConnection(Key);
        }
    }
}
