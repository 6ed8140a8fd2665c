/*
 * Bridges the untyped IAutoConnectableImpementation to a typed base: the explicit interface method
 * casts the element to T and forwards it to the abstract CreateConnection(T).
 */
using Belrelio.Dispatch;

namespace Belrelio.Drawing.Connections
{
    public abstract class AutoConnectable<T> : StatelessImplementation, IAutoConnectableImpementation where T : class, IConnectable
    {
        IConnection IAutoConnectableImpementation.CreateConnection(IConnectable element)
        {
            return CreateConnection((T)element);
        }

        public abstract IConnection CreateConnection(T element);
    }
}
