/*
 * A general connect-target adorner for any ConnectionPort. Placement comes from
 * ConnectAdornerBase, and this class only supplies the "ConnectTarget" style key.
 */
using Belrelio.Drawing.Design;

namespace Belrelio.Drawing.Connections
{
    public class ConnectTargetAdorner : ConnectAdornerBase
    {
        public ConnectTargetAdorner(IContainer container, IDrawingElement element, ConnectionPort port) : base(container, element, port)
        {
        }

        public override string GetStyle()
        {
            return "ConnectTarget";
        }
    }
}
