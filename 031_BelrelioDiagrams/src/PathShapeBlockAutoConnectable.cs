/*
 * Creates the connection used when auto-connecting from a path shape block. It is a Connection
 * with a localized name and the "Connection" style, and gets default values when an
 * IDefaultValuesService is registered.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams;

[AutoConnectable(typeof(PathShapeBlock))]
public class PathShapeBlockAutoConnectable : AutoConnectable<PathShapeBlock>
{
    public override IConnection CreateConnection(PathShapeBlock element)
    {
        var connection = new Connection() { Name = LocalizationService.Current.GetString("Design", "Connection", "Connection"), StyleName = "Connection" };
        // ResolveOptional lets the connection be returned without defaults when no such service
        // exists.
        var service = Container.ResolveOptional<IDefaultValuesService>();
        service?.SetDefaultValuesTo(connection);
        return connection;
    }
}
