/*
 * Creates the connection used when a mind map element auto-connects. The connection uses the
 * localized name and the "Connection 2" style.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    public class MindMapElementAutoConnectable : AutoConnectable<Connectable>
    {
        public override IConnection CreateConnection(Connectable element)
        {
            var conn = new Connection { Name = LocalizationService.Current.GetString("Design", "Connection", "Connection"), StyleName = "Connection 2" };
            // ResolveOptional may give null; the ?. call then skips defaults and returns the
            // connection with only Name and StyleName set.
            var defValueService = this.Container.ResolveOptional<IDefaultValuesService>();
            defValueService?.SetDefaultValuesTo(conn);
            return conn;
        }
    }
}
