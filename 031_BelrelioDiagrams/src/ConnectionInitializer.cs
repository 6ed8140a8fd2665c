/*
 * New Connections get the base initial properties first. The "Connection" style name is set after
 * that call, so it replaces any style the base set.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Initializer(typeof(Connection))]
    public class ConnectionInitializer : Initializer<Connection>
    {
        public override void InitProperties(Connection element)
        {
            base.InitProperties(element);
            element.StyleName = "Connection";
        }
    }
}
