/*
 * Builds the connection that is used when mind map elements are auto-connected.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    public class MindMapElementAutoConnectable : AutoConnectable<Belrelio.Diagrams.Connectable>
    {
        #region Overrides

        public override IConnection CreateConnection(Connectable element)
        {
            // The name is localized, with "Connection" as its fallback text, and the connection
            // always uses the style "Connection 2".
            var connection = new Connection { Name = LocalizationService.Current.GetString("Design", "Connection", "Connection"), StyleName = "Connection 2" };
            // The defaults service is optional. When it is absent, the connection keeps only the
            // name and style set above. When it is present, its defaults are applied after them.
            var dvs = Container.ResolveOptional<IDefaultValuesService>();
            if (dvs != null)
            {
                dvs.SetDefaultValuesTo(connection);
            }

            return connection;
        }

        #endregion
    }
}
