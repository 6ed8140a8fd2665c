/*
 * Base for flow document types whose port connections use a new HierarchyPortConnectionStrategy on
 * each request.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
	public abstract class HierarchicalDocumentTypeBase : FlowDocumentTypeBase
	{
		public override IPortConnectionStrategy GetPortConnectionStrategy()
		{
			return new HierarchyPortConnectionStrategy();
		}
	}
}
