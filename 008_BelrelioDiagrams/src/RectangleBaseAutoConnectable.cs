/*
 * Creates the connection used when auto-connecting from a rectangle element. The connection gets a
 * localized name and the "Connection" style, and then defaults from IDefaultValuesService when
 * that service is registered.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams;

[AutoConnectable(typeof(RectangleBase))]
public class RectangleBaseAutoConnectable : AutoConnectable<RectangleBase>
{
	public override IConnection CreateConnection(RectangleBase element)
	{
		Connection connection = new Connection();
		connection.Name = LocalizationService.Current.GetString("Design", "Connection", "Connection");
		connection.StyleName = "Connection";
		Connection connection2 = connection;
		// When no defaults service is registered, this step is skipped.
		base.Container.ResolveOptional<IDefaultValuesService>()?.SetDefaultValuesTo(connection2);
		return connection2;
	}
}
