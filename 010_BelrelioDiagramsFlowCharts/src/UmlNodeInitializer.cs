/*
 * On drop, triples the control point offset that base.Drop leaves.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[Initializer(typeof(UmlNode))]
	public class UmlNodeInitializer : Initializer<UmlNode>
	{
		public override void Drop(UmlNode element, Vector2D point)
		{
			base.Drop(element, point);
			element.AbsoluteControlPoint *= 3;
		}
	}
}
