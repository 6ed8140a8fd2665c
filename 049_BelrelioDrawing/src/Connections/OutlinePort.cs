/*
 * Base for ports on a shape's outline, fixed to Master with no update action.
 */
namespace Belrelio.Drawing.Connections
{
    public abstract class OutlinePort : ConnectionPort
    {
        public OutlinePort(IConnectable owner, string id)
            : base(owner, id, null, ConnectionPortType.Master)
        {
        }
    }
}
