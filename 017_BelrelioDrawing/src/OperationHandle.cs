/*
 * Abstract base for the operations here; it only passes the container on to Handle.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public abstract class OperationHandle : Handle
    {
        public OperationHandle(IContainer container)
            : base(container)
        {
        }
    }
}
