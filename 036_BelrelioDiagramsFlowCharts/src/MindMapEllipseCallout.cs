/*
 * Registers a mind-map callout that draws like the ellipse callout but has no connection ports.
 */
using Belrelio.Framework;
using Belrelio.Serialization;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams.AdvancedShapes;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("MindMap.EllipseCallout")]
	public class MindMapEllipseCallout : EllipseCallout
	{
		protected override void RegisterPorts()
		{
			base.RegisterPorts();
			// Clearing after the base call removes every port it registered.
			Ports.Clear();
		}
	}
}
