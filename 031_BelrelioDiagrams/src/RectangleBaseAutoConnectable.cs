/*
 * Creates the connection used when a rectangle is auto-connected: a Connection with a localized
 * name and the Connection style, plus registered defaults.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams;

[AutoConnectable(typeof(RectangleBase))]
public class RectangleBaseAutoConnectable : AutoConnectable<RectangleBase>
{
    public override IConnection CreateConnection(RectangleBase element)
    {
        var connection = new Connection
        {
            Name = LocalizationService.Current.GetString("Design", "Connection", "Connection"),
            StyleName = "Connection"
        };
        // If no defaults service is registered, the connection is returned with only its name and
        // style set here.
        Container.ResolveOptional<IDefaultValuesService>()?.SetDefaultValuesTo(connection);
        return connection;
    }
}
