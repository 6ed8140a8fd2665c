/*
 * A cloud callout that starts in callout mode and has no ports: the base registers its ports, then
 * the list is cleared.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	using AdvancedShapes;
	using Drawing.Connections;

	[StoredClass("MindMap.CloudCallout")]
	public class MindMapCloudCallout : CloudCallout
	{
		public MindMapCloudCallout()
		{
			IsCallout = true;
		}

		protected override void RegisterPorts()
		{
			base.RegisterPorts();
			Ports.Clear();
		}
	}
}
