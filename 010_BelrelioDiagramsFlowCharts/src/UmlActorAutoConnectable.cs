/*
 * Builds the auto-connect connection for a UmlActor the same way as for activations. It uses the
 * localized "Connection" name and style, applies optional defaults, then sets an arrow end cap.
 */
using Belrelio.Diagrams.FlowCharts;

namespace Belrelio.Diagrams.FlowCharts
{
	[Belrelio.Drawing.Connections.AutoConnectable(typeof(UmlActor))]
	public class UmlActorAutoConnectable : Belrelio.Drawing.Connections.AutoConnectable<UmlActor>
	{
		public override Drawing.Connections.IConnection CreateConnection(UmlActor element)
		{
			Diagrams.Connection conn = new Diagrams.Connection()
				{
					Name = LocalizationService.Current.GetString("Design", "Connection", "Connection"),
					StyleName = "Connection"
				};
			// When no defaults service is registered, only the name, style and end cap are set.
			Drawing.IDefaultValuesService defaultValuesService = Container.ResolveOptional<Drawing.IDefaultValuesService>();
			if (defaultValuesService != null)
			{
				defaultValuesService.SetDefaultValuesTo(conn);
			}
			// Assigned after the defaults, so it overrides any end cap they set.
			conn.EndCap = Drawing.LineCap.Arrow4;
			return conn;
		}
	}
}
