/*
 * Creates the connection used when a path shape block auto-connects: it gets a localized name and
 * the Connection style, and takes defaults from IDefaultValuesService only when that optional
 * service is registered.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
	[AutoConnectable(typeof(PathShapeBlock))]
	public class PathShapeBlockAutoConnectable : AutoConnectable<PathShapeBlock>
	{
		public override IConnection CreateConnection(PathShapeBlock element)
		{
			var connection = new Connection()
			{
				Name = LocalizationService.Current.GetString("Design", "Connection", "Connection"),
				StyleName = "Connection"
			};
			var service = Container.ResolveOptional<IDefaultValuesService>();
			if (service != null)
				service.SetDefaultValuesTo(connection);

			return connection;
		}
	}
}
