/*
 * On drop, after the base handling, stretches a ChevronGroup along ChevronDirection to fit its
 * parts.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[Initializer(typeof(ChevronGroup))]
	public class ChevronGroupInitializer : Initializer<ChevronGroup>
	{
		public override void Drop(ChevronGroup element, Vector2D point)
		{
			base.Drop(element, point);
			var size = element.Size;
			// The length along ChevronDirection becomes the ChevronDirectionPer size times the
			// part count. For example, 40 with 3 parts gives 120, and with no parts it gives 0.
			size[element.ChevronDirection] = element.Size[element.ChevronDirectionPer]*element.Elements.Count;
			element.Size = size;
		}
	}
}
