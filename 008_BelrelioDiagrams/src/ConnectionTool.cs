/*
 * Supplies LinkTool with the element each drag creates: a Connection with a localized name and the
 * "Connection" style, then passed to the defaults service.
 */
using System.Text;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Инструмент рисования линий
    /// </summary>
    public class ConnectionTool : LinkTool
    {
        /// <inheritdoc/>
		public ConnectionTool(IContainer container) : base(container)
		{
		}

        #region overrides

        /// <inheritdoc/>
        protected override IConnection CreateConnection()
        {
            var conn = new Connection();
            conn.Name = LocalizationService.Current.GetString("Design", "Connection", "Connection");
            conn.StyleName = "Connection";
            // Runs only after the name and style name are assigned, so the defaults service
            // receives a connection that already has both.
            Container.Resolve<IDefaultValuesService>().SetDefaultValuesTo(conn);

            return conn;
        }

        #endregion

    }
}
