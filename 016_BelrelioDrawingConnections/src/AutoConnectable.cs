using Belrelio.Dispatch;
using Belrelio.Drawing;

namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Helper class for AutoConnectable shapes
    /// </summary>
    public abstract class AutoConnectable<T> : StatelessImplementation, IAutoConnectableImpementation where T : class, IConnectable
    {
        /// <summary>
        /// Builds a new connection whose start belongs to the given shape.
        /// </summary>
        public abstract IConnection CreateConnection(T element);

        // Other solution: don't generalize IAutoConnectableImplementation and ignore type mismatch
        IConnection IAutoConnectableImpementation.CreateConnection(IConnectable element)
        {
            // The cast throws InvalidCastException when the element is not a T, so the dispatch
            // key type must match T.
            return CreateConnection((T)element);
        }
    }
}
