/*
 * Creates the connection used when a composite block is auto-connected: a Connection with a
 * localized name and the "Connection" style, then given registered defaults.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    [AutoConnectable(typeof(CompositeBlock))]
    public class CompositeBlockAutoConnectable : AutoConnectable<CompositeBlock>
    {
        public override IConnection CreateConnection(CompositeBlock element)
        {
            var connection = new Connection
            {
                Name = LocalizationService.Current.GetString("Design", "Connection", "Connection"),
                StyleName = "Connection"
            };

            // If ResolveOptional yields null, the ?. skips this step and the connection keeps only
            // its name and style.
            Container.ResolveOptional<IDefaultValuesService>()?.SetDefaultValuesTo(connection);

            return connection;
        }
    }
}
