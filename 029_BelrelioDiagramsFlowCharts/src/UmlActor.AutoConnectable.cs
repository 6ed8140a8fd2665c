/*
 * When a UML actor auto-connects, the new connection ends in an Arrow4 cap and is routed as a
 * straight line rather than orthogonally.
 */
using Belrelio.Diagrams.FlowCharts; using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[AutoConnectable(typeof(UmlActor))]
	public class UmlActorAutoConnectable : AutoConnectable<UmlActor>
	{
		public override IConnection CreateConnection(UmlActor element)
		{
			return new Connection() 
						{
							EndCap = LineCap.Arrow4,
							RouteType = ConnectionRouteType.Straight,
						};
		}
		
	}
}
