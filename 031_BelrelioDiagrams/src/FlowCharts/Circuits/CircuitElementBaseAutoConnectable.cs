/*
 * Creates the connection used when a circuit element auto-connects. The connection gets a
 * localized name, the "Connection 2" style and loops turned off, and then any defaults from an
 * optional service are applied.
 */
using System.Text;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
	/// <summary>
	/// Auto-connect behaviour of circuit elements: the connection they create.
	/// </summary>
	[AutoConnectable(typeof(CircuitElementBase))]
	public class CircuitElementBaseAutoConnectable : AutoConnectable<CircuitElementBase>
	{
		/// <inheritdoc/>
		public override IConnection CreateConnection(CircuitElementBase element)
		{
			var connection = new Belrelio.Diagrams.Connection()
			{ Name = LocalizationService.Current.GetString("Design", "Connection", "Connection"), StyleName = "Connection 2", ShowLoops = false };
			// ResolveOptional lets the service be absent. In that case the connection keeps only
			// the values assigned above.
			var defaultValuesService = Container.ResolveOptional<IDefaultValuesService>();
			if (defaultValuesService != null)
			{
				// This runs after the initializer, so anything it assigns takes precedence over
				// those values.
				defaultValuesService.SetDefaultValuesTo(connection);
			}			
			return connection;
		}
	}
}
