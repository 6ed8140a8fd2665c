/*
 * A link tool whose new links are Connections. Each gets a localized name and the "Connection"
 * style, and then the container's default values.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    public class ConnectionTool : LinkTool
    {
        public ConnectionTool(IContainer container) : base(container)
        {
        }

        protected override IConnection CreateConnection()
        {
            Connection result = new()
            {
                Name = LocalizationService.Current.GetString("Design",
                    "Connection", "Connection"),
                StyleName = "Connection"
            };
            // Default values are applied last, after the name and style are set.
            Container.Resolve<IDefaultValuesService>().SetDefaultValuesTo(result);
            return result;
        }
    }
}
