/*
 * Registers the org-chart smart tags, adorners and move behaviour for INode elements in the
 * mind-map document context. It also registers the org-chart adorner factory for elements and the
 * auto-connectable below for RectangleBase. That auto-connectable creates orthogonally routed
 * connections ending in an Arrow4 cap.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{	
	[ContextRegister(typeof(MindMapDocumentType))]
	public class MindMapDocumentTypeContextRegister : ContextRegister
	{
		public override void Register(IDispatchScope scope)
		{
			scope.RegisterImplementation(typeof(INode), typeof(ISmartTagsProvider), typeof(OrgChartElementSmartTagsProvider));
			scope.RegisterImplementation(typeof(INode), typeof(IAdornersProvider), typeof(OrgChartElementAdornersProvider));
			scope.RegisterImplementation(typeof(INode), typeof(IMoveBehaviour), typeof(OrgChartElementMoveBehaviour));
			scope.RegisterImplementation(typeof(RectangleBase), typeof(IAutoConnectable), typeof(MindMapElementAutoConnectable));
			scope.RegisterImplementation(typeof(Element), typeof(IAdornersFactory), typeof(OrgChartAdornersFactory));
		
			
			// The base registrations run after these type-specific ones.
			base.Register(scope);
		}
	}
}


namespace Belrelio.Diagrams.FlowCharts
{
	public class MindMapElementAutoConnectable : AutoConnectable<Connectable>
	{
		public override IConnection CreateConnection(Connectable element)
		{
			return new Connection() 
						{
							EndCap = LineCap.Arrow4,
							RouteType = ConnectionRouteType.Orthogonal,
						};
		}
	}
}
