/*
 * Sets the style name "Connection" on each new connection, after the base initialisation.
 */
using Belrelio;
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
