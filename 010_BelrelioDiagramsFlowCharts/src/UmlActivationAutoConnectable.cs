/*
 * Builds the connection used when auto-connecting from a UmlActivation. It is named with the
 * localized "Connection" string and styled "Connection". Defaults come from an optional service,
 * and the end cap is forced to an arrow.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams.FlowCharts;

namespace Belrelio.Diagrams.FlowCharts
{
	[Belrelio.Drawing.Connections.AutoConnectable(typeof(UmlActivation))]
	public class UmlActivationAutoConnectable : Belrelio.Drawing.Connections.AutoConnectable<UmlActivation>
	{
		public override IConnection CreateConnection(UmlActivation element)
		{
			Diagrams.Connection conn = new Diagrams.Connection()
				{
					Name = LocalizationService.Current.GetString("Design", "Connection", "Connection"),
					StyleName = "Connection"
				};
			// ResolveOptional can return null; the connection then keeps only its name and style.
			Drawing.IDefaultValuesService defaultValuesService = Container.ResolveOptional<IDefaultValuesService>();
			if (defaultValuesService != null)
			{
				defaultValuesService.SetDefaultValuesTo(conn);
			}
			// Set after the defaults are applied, so it replaces any end cap the defaults assign.
			conn.EndCap = Drawing.LineCap.Arrow4;
			return conn;
		}
	}
}
