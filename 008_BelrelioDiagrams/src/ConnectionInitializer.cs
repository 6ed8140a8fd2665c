/*
 * Registered as the initializer for Connection: after the base initialization runs, it gives the
 * element the "Connection" style name.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Initializer(typeof(Connection))]
    /// <summary>
    /// Инициализатор соединения
    /// </summary>
    public class ConnectionInitializer : Initializer<Connection>
    {
        /// <inheritdoc />
        public override void InitProperties(Connection element)
        {
            base.InitProperties(element);
            element.StyleName = "Connection";
        }
    }
}
