/*
 * Typed base for auto-connect implementations. Subclasses build a connection for a T, and the
 * untyped interface call casts its argument to T before forwarding it.
 */
using Belrelio.ComponentModel;
using Belrelio.Dispatch;
namespace Belrelio.Drawing.Connections
{
	public abstract class AutoConnectable<T> : StatelessImplementation,  IAutoConnectableImpementation where T:class, IConnectable
	{
        public abstract IConnection CreateConnection(T element);

        #region IAutoConnectable Members
        IConnection IAutoConnectableImpementation.CreateConnection(IConnectable element) {
			// A non-null element that is not a T throws InvalidCastException here.
			return CreateConnection((T)element);
		}
        #endregion
    }
}
