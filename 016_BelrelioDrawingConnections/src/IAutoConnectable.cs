/*
 * The attribute pairs IAutoConnectable, under the IConnectable key, with
 * IAutoConnectableImpementation and AutoConnectableApplicator. In the implementation form, the
 * IConnectable element is passed in as an explicit argument.
 */
using Belrelio.Drawing.Design;
using Belrelio.Dispatch;

namespace Belrelio.Drawing.Connections
{
    [DispatchInterface(Key = typeof(IConnectable), ImplementationInterface = typeof(IAutoConnectableImpementation), Applicator = typeof(AutoConnectableApplicator))]
    public interface IAutoConnectable
    {
        IConnection CreateConnection();
    }

    public interface IAutoConnectableImpementation
    {
        IConnection CreateConnection(IConnectable element);
    }
}
